/*
 * Runs screen transitions as coroutines on one Animator. Both kinds fire the "Start" trigger and
 * wait one second of scaled time. A scene transition then loads a scene by build index; a UI
 * transition swaps two canvases and fires "Stop". The wait stays one second whatever animSpeed is
 * passed.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TransitionManager : MonoBehaviour
{
    [SerializeField] private Animator m_Anim;

    // Update is called once per frame
    void Update()
    {
        
    }

    public void LoadSceneAtIndex(int sceneIndex)
    {
        StartCoroutine(LoadScene(sceneIndex));
    }

    public void LoadUIAndClose(GameObject canvasToOpen, GameObject canvasToClose, float animSpeed)
    {
        StartCoroutine(LoadNewUI(canvasToOpen, canvasToClose, animSpeed));
    }

    IEnumerator LoadScene(int sceneIndex)
    {
        m_Anim.SetTrigger("Start");

        yield return new WaitForSeconds(1);

        // SceneManager.LoadScene takes the build index from the build settings scene list.
        SceneManager.LoadScene(sceneIndex);
    }

    IEnumerator LoadNewUI(GameObject canvasToOpen, GameObject canvasToClose, float animSpeed)
    {
        m_Anim.SetTrigger("Start");
        // The animator gets the reciprocal, so an animSpeed of 0.5 sets "AnimSpeed" to 2.
        m_Anim.SetFloat("AnimSpeed", 1 / animSpeed);

        yield return new WaitForSeconds(1);

        canvasToOpen.SetActive(true);

        // A null canvasToClose is allowed; only the new canvas is opened.
        if (canvasToClose != null)
        {
            canvasToClose.SetActive(false);
        }
        m_Anim.SetTrigger("Stop");
    }
}
