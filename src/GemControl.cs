/*
 * Collects the gem once and starts a transition to scene index 4 through GameManager's
 * TransitionManager. Start sets the animator's "animSpeed" parameter to 1/animSpeed, so an
 * animSpeed of 2 gives 0.5.
 */
using UnityEngine;

public class GemControl : MonoBehaviour
{
    public bool isTaken = false;
    public Animator animGem;
    public float animSpeed = 1f;

    // Start is called before the first frame update
    void Start()
    {
        animGem.SetFloat("animSpeed", 1 / animSpeed);
    }
    public void CollectGem()
    {
        if (!isTaken)
        {
            isTaken = true;
            Debug.Log("Gem collected");
            GameManager.Instance.transitionManagerScript.LoadSceneAtIndex(4);
        }
    }
}
