/*
 * Plays "GemHum" the first time a Player-tagged collider enters this trigger; soundPlaying is
 * never cleared, so later entries play nothing.
 */
using UnityEngine;

public class GemFloatingEnterAreaHum : MonoBehaviour
{
    private bool soundPlaying = false;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.CompareTag("Player") && !soundPlaying)
        {
            soundPlaying = true;
            AudioManager.instance.Play("GemHum");
        }
    }
}
