using UnityEngine;

public class ExitPortal : MonoBehaviour
{
    [SerializeField] private bool exitActive;
    [SerializeField] private GameObject collider;
    [SerializeField] private GameObject activeGroup;

    // Start is called before the first frame update
    void Start()
    {
        // Runs once. When the exit is inactive the collider is enabled and the active visuals are
        // hidden; when it is active, the reverse.
        collider.SetActive(!exitActive);
        activeGroup.SetActive(exitActive);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
