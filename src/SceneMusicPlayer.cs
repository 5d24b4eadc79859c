/*
 * Starts the named track through the shared audio manager when the scene starts.
 */
using UnityEngine;

public class SceneMusicPlayer : MonoBehaviour
{
    public string Music;

    private void Start()
    {
        AudioManager.instance.Play(Music);
    }
}
