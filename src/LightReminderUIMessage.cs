/*
 * Shows a hint popup, built from the game manager's shared prefab, while an object tagged Player
 * is inside this object's 2D trigger, and hides it when that object leaves.
 */
using UnityEngine;

public class LightReminderUIMessage : MonoBehaviour
{
    [SerializeField] private Transform interactUIPosition;
    private GameObject interactPrefab;
    private GameObject interactTextInstance;

    private void Start()
    {
        interactPrefab = GameManager.Instance.interactUIPopupPrefab;
        // With no anchor assigned, the popup is parented to this object's own transform.
        Transform target = interactUIPosition != null ? interactUIPosition : transform;
        interactTextInstance = Instantiate(interactPrefab, target);

        interactTextInstance.GetComponent<InteractUIPopup>().SetInteractUIText("Come back to the fire \n when your light runs low...", 0.4f);
        // Hidden right after setup, so the text shows only once the player enters the trigger.
        interactTextInstance.SetActive(false);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            interactTextInstance.SetActive(true);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            interactTextInstance.SetActive(false);
        }
    }
}
