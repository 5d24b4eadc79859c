/*
 * Raises "PlayerReachedExit" through EventManager when a Player-tagged collider enters this
 * trigger; GameManager and PlayerMovement both listen for it.
 */
using UnityEngine;

public class ExitPortalTeleportTrigger : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.CompareTag("Player"))
        {
            EventManager.TriggerEvent("PlayerReachedExit");
        }
    }
}
