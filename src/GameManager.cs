/*
 * Exposes itself through a static Instance and tracks whether the player stands in light. Events
 * from EventManager flip that flag. Each frame, Update compares the flag with the torch value that
 * TorchLight pushes in, and ends the game when the torch is empty outside light. Ending raises
 * "GameEnd" and loads a scene through the TransitionManager. The "PlayerReachedExit" event is
 * bound to TeleportToIntro, which plays a portal sound and loads scene index 2. Tab toggles the
 * animator's "TopDown" camera flag.
 */
using UnityEngine;
using UnityEngine.Events;

public class GameManager : MonoBehaviour
{
    public Color LightUIColor;
    public Color RedUIColor;
    public TransitionManager transitionManagerScript;
    public GameObject interactUIPopupPrefab;
    public static GameManager Instance { get; private set; }

    private Animator anim;
    /// <summary>
    /// Starts true so that an empty torch cannot end the game before the first exit-light event
    /// arrives.
    /// </summary>
    private bool isPlayerInLight = true;
    private bool reachedEnd = false;
    private bool gameRunning = true;
    private bool useTopDownCamera = false;
    /// <summary>
    /// Stays 0 until TorchLight first reports a value; the true in-light flag keeps that start from
    /// ending the game.
    /// </summary>
    private float torchLightValue = 0;

    private UnityAction playerEnterLightListener;
    private UnityAction playerExitLightListener;
    private UnityAction playerReachedExitListener;

    private void OnEnable()
    {
        EventManager.StartListening("PlayerEnterLight", playerEnterLightListener);
        EventManager.StartListening("PlayerExitLight", playerExitLightListener);
        EventManager.StartListening("PlayerReachedExit", playerReachedExitListener);
    }

    private void OnDisable()
    {
        EventManager.StopListening("PlayerEnterLight", playerEnterLightListener);
        EventManager.StopListening("PlayerExitLight", playerExitLightListener);
        EventManager.StopListening("PlayerReachedExit", playerReachedExitListener);
    }

    /// <summary>
    /// The listeners are created here because OnEnable runs after Awake on the same object and
    /// subscribes them immediately.
    /// </summary>
    void Awake()
    {
        anim = GetComponent<Animator>();
        Instance = this;

        playerEnterLightListener = new UnityAction(PlayerEnterLight);
        playerExitLightListener = new UnityAction(PlayerExitLight);
        playerReachedExitListener = new UnityAction(TeleportToIntro);
    }

    // Update is called once per frame
    void Update()
    {
        // Once CheckEndGame has cleared gameRunning, Update stops here, so the end sequence runs
        // only once.
        if (!gameRunning)
        {
            return;
        }

        CheckPlayerInLight();

        if (Input.GetKeyDown(KeyCode.Tab))
        {
            useTopDownCamera = !useTopDownCamera;
            anim.SetBool("TopDown", useTopDownCamera);
        }
    }

    public void SetTorchLightValue(float value)
    {
        torchLightValue = value;
    }

    private void CheckPlayerInLight()
    {
        // Both conditions must hold. For example, a value of 0 while outside light ends the game,
        // but 0 while standing in a light zone does not.
        if (torchLightValue <= 0 && !isPlayerInLight)
        {
            CheckEndGame();
        }
    }

    private void PlayerEnterLight()
    {
        isPlayerInLight = true;
    }
    private void PlayerExitLight()
    {
        isPlayerInLight = false;
    }

    private void PlayerReachedExit()
    {
        reachedEnd = true;
        CheckEndGame();
    }

    private void CheckEndGame()
    {
        // Clearing the flag first stops further checks. The "GameEnd" event then makes
        // AudioManager ignore new play requests.
        gameRunning = false;
        EventManager.TriggerEvent("GameEnd");
        // Only PlayerReachedExit sets reachedEnd; otherwise the loss path loads scene index 3.
        if (reachedEnd)
        {
            LoadWinScene();
        }
        else
        {
            LoadLossScene();
        }
    }

    private void LoadWinScene()
    {

    }

    private void LoadLossScene()
    {
        transitionManagerScript.LoadSceneAtIndex(3);
    }

    private void TeleportToIntro()
    {
        AudioManager.instance.Play("EnterPortal");
        transitionManagerScript.LoadSceneAtIndex(2);
    }
}
