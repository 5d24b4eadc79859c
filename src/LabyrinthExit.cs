using UnityEngine;

public class LabyrinthExit : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Raises the same event as ExitPortalTeleportTrigger, so both paths end the level the same
    /// way.
    /// </summary>
    public void OnLabyrinthReached()
    {
        EventManager.TriggerEvent("PlayerReachedExit");
    }
}
