/*
 * Lets the player fire a UnityEvent with a key while inside this object's trigger. Start spawns a
 * key-hint popup from GameManager's prefab, which needs GameManager.Instance set beforehand. The
 * popup stays hidden until the player enters. Trigger enter and exit toggle isInRange and the
 * popup's visibility. Update invokes interactAction when the key is pressed in range.
 */
using UnityEngine;
using UnityEngine.Events;

public class Interactables : MonoBehaviour
{
    public bool canInteract = true;
    public bool isInRange;
    public KeyCode interactKey;
    public UnityEvent interactAction;
    public Transform interactUIPosition;

    private GameObject interactPrefab;
    private GameObject interactTextInstance;
    private void Awake()
    {

    }

    void Start()
    {
        // When canInteract is false at Start, no popup is created and every handler below skips
        // its work.
        if (canInteract)
        {
            interactPrefab = GameManager.Instance.interactUIPopupPrefab;
            // The popup is parented under interactUIPosition when one is set, otherwise under this
            // object.
            Transform setTransform = interactUIPosition != null ? interactUIPosition : gameObject.transform;
            interactTextInstance = Instantiate(interactPrefab, setTransform);
            // The label is the KeyCode enum name, for example "E" for KeyCode.E.
            interactTextInstance.GetComponent<InteractUIPopup>().SetInteractUIText(interactKey.ToString());
            interactTextInstance.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (canInteract)
        {
            if (isInRange)
            {
                // GetKeyDown is true only on the frame the key goes down, so holding the key fires
                // the action once.
                if (Input.GetKeyDown(interactKey))
                {
                    interactAction.Invoke();
                }
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (canInteract && collision.gameObject.CompareTag("Player"))
        {
            isInRange = true;
            Debug.Log("Player IS in range");
            interactTextInstance.SetActive(true);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (canInteract && collision.gameObject.CompareTag("Player"))
        {
            isInRange = false;
            Debug.Log("Player is NOT in range");
            interactTextInstance.SetActive(false);
        }
    }
}
