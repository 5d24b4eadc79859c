using UnityEngine;

public class EndGameMenu : MonoBehaviour
{
    [SerializeField] private TransitionManager TransitionManagerScript;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Indices follow the build settings scene order. 4 is the same index GemControl loads.
    /// </summary>
    public void OnPlayAgainClicked()
    {
        TransitionManagerScript.LoadSceneAtIndex(4);
    }

    public void OnMenuClicked()
    {
        TransitionManagerScript.LoadSceneAtIndex(0);
    }
}
