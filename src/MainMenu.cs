/*
 * Handles main menu buttons: Play loads scene index 1, Quit calls Application.Quit, and the
 * credits buttons swap MainMenuCanvas and CreditsMenuCanvas through TransitionManager's fade
 * coroutine.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    [SerializeField] private GameObject MainMenuCanvas;
    [SerializeField] private GameObject CreditsMenuCanvas;
    [SerializeField] private TransitionManager TransitionManagerScript;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnPlayClicked()
    {
        TransitionManagerScript.LoadSceneAtIndex(1);
    }

    public void OnMap1Clicked()
    {

    }

    public void OnMap2Clicked()
    {

    }

    /// <summary>
    /// animSpeed comes from the button event's float argument. TransitionManager turns it into
    /// 1/animSpeed for its animator.
    /// </summary>
    public void OnCreditsClicked(float animSpeed)
    {
        TransitionManagerScript.LoadUIAndClose(CreditsMenuCanvas, MainMenuCanvas, animSpeed);
    }

    public void OnQuitClicked()
    {
        // Application.Quit has no effect while running in the Unity editor.
        Application.Quit();
    }

    public void OnCreditsBackClicked(float animSpeed)
    {
        TransitionManagerScript.LoadUIAndClose(MainMenuCanvas, CreditsMenuCanvas, animSpeed);
    }
}
