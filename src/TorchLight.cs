/*
 * Runs the player's torch as a three-state machine: Idle holds the light, Decay drains it over
 * lightDuration seconds, and Refill lerps it back to full over refillLightTime. Leaving light
 * starts Decay, entering light sets Idle, and "PlayerRefilLightInteract" from a lit torch starts
 * Refill. The 0-to-1 light value drives the UI slider, its colour (red below lightRedFlashAmount)
 * and the child Light2D's intensity and radii. On every non-refill frame the value goes to
 * GameManager, which ends the game at 0 or below outside light.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Experimental.Rendering.Universal;
using UnityEngine.UI;

public class TorchLight : MonoBehaviour
{
    /// <summary>
    /// Resets to lightDuration only at Start and when a refill completes. Entering light pauses the
    /// decay, and the next exit resumes from the remaining time.
    /// </summary>
    private float lightDurationTimer;
    private float refilLightTimer;
    private float lightValue;
    /// <summary>
    /// Start point of the refill lerp; Idle also records it, but only RefillLight reads it.
    /// </summary>
    private float preRefillValue;
    private Light2D light;
    private GameObject lightBarUIObject;
    private Slider lightBarSlider;
    private Image lightBarSliderImage;
    private TorchState state;
    /// <summary>
    /// Only keeps the lights-out message from logging more than once.
    /// </summary>
    private bool lightsOut = false;
    private bool refilLightSoundPlaying = false;
    private Sound refillSound;

    [SerializeField] private float lightRedFlashAmount = 0.4f;
    [SerializeField] private float lightDuration = 5;
    [SerializeField] private float refillLightTime = 1;
    [SerializeField] private float lightMaxIntensity = 3f;
    [SerializeField] private float lightMaxOuterRadius = 17f;
    [SerializeField] private float lightMinOuterRadius = 6f;
    [SerializeField] private float lightMaxInnerRadius = 6f;
    [SerializeField] private float lightMinInnerRadius = 4f;
    private UnityAction playerEnterLightListener;
    private UnityAction playerExitLightListener;
    private UnityAction refilLightInteractionListener;

    private void Awake()
    {
        playerEnterLightListener = new UnityAction(PlayerEnterLight);
        playerExitLightListener = new UnityAction(PlayerExitLight);
        refilLightInteractionListener = new UnityAction(StartRefilingLight);
    }

    private void OnEnable()
    {
        EventManager.StartListening("PlayerEnterLight", playerEnterLightListener);
        EventManager.StartListening("PlayerExitLight", playerExitLightListener);
        EventManager.StartListening("PlayerRefilLightInteract", refilLightInteractionListener);
    }

    private void OnDisable()
    {
        EventManager.StopListening("PlayerEnterLight", playerEnterLightListener);
        EventManager.StopListening("PlayerExitLight", playerExitLightListener);
        EventManager.StopListening("PlayerRefilLightInteract", refilLightInteractionListener);
    }

    // Start is called before the first frame update
    void Start()
    {
        state = TorchState.Idle;
        lightsOut = false;
        lightDurationTimer = lightDuration;
        // Expects a Light2D on the first child of this object.
        light = transform.GetChild(0).GetComponent<Light2D>();

        lightBarUIObject = GameObject.Find("LightBarUI");
        if (lightBarUIObject == null)
        {
            lightBarSlider = null;
            Debug.LogError("Light Bar UI missing from scene!");
        }
        else
        {
            lightBarSlider = lightBarUIObject.GetComponent<Slider>();
            // The fill Image is found by position: the slider's second child, then that child's
            // first child.
            lightBarSliderImage = lightBarSlider.transform.GetChild(1).transform.GetChild(0).GetComponent<Image>();
        }

        ResetTorch();
    }

    // Update is called once per frame
    void Update()
    {
        // Refill returns before the report to GameManager, so GameManager keeps the last value
        // sent before the refill.
        if (state == TorchState.Refill)
        {
            RefillLight();
            return;
        }
        else if (state == TorchState.Decay)
        {
            DecayLight();
        }

        GameManager.Instance.SetTorchLightValue(lightValue);
    }

    private void StartRefilingLight()
    {
        // At full light the refill event does nothing.
        if (lightValue < 1)
        {
            SetState(TorchState.Refill);
        }
        
    }

    private void PlayerEnterLight()
    {
        // A refill in progress runs on and ends in Idle.
        if (state != TorchState.Refill)
        {
            SetState(TorchState.Idle);
        }
    }

    private void PlayerExitLight()
    {
        // Leaving light mid-refill still resets lightDurationTimer to the full duration. For
        // example, stopping at 0.6 sends the next DecayLight back to a value near 1.
        if (state == TorchState.Refill)
        {
            OnRefilLightComplete();
        }
        SetState(TorchState.Decay);
    }

    /// <summary>
    /// Refill snapshots the value and restarts its timer, Idle snapshots the value, and Decay
    /// changes only the state.
    /// </summary>
    private void SetState(TorchState newState)
    {
        state = newState;
        switch (state)
        {
            case TorchState.Refill:
                preRefillValue = lightValue;
                refilLightTimer = refillLightTime;
                break;
            case TorchState.Idle:
                preRefillValue = lightValue;
                break;
            case TorchState.Decay:
            default:
                break;
        }
    }

    private void RefillLight()
    {
        refilLightTimer -= Time.deltaTime;
        // For example, pre-refill 0.4 with a refillLightTime of 1 gives a timer of 0.5 after half
        // a second, so t is 0.5 and the value is 0.7. Lerp clamps t, so a timer below 0 still
        // gives 1.
        SetLightValue(Mathf.Lerp(preRefillValue, 1, (1 - refilLightTimer / refillLightTime)));
        Update2DLight();

        // The sound starts on the first refill frame, and the flag stops it from restarting every
        // frame.
        if (!refilLightSoundPlaying)
        {
            refilLightSoundPlaying = true;
            refillSound = AudioManager.instance.Play("TorchLight");
        }

        if (refilLightTimer <= 0)
        {
            OnRefilLightComplete();
        }
    }

    private void OnRefilLightComplete()
    {
        refilLightTimer = 0;
        refilLightSoundPlaying = false;
        AudioManager.instance.StopSound(refillSound);
        SetState(TorchState.Idle);
        lightDurationTimer = lightDuration;
    }

    private void ResetTorch()
    {
        // The torch starts full; at a value of 1 the radii already exceed their minimums with the
        // default settings, so no floor is applied here.
        SetLightValue(1);
        light.intensity = lightValue * lightMaxIntensity;
        light.pointLightInnerRadius = lightValue * lightMaxInnerRadius;
        light.pointLightOuterRadius = lightValue * lightMaxOuterRadius;
    }

    private void OnLightsOut()
    {
        if (!lightsOut)
        {
            Debug.Log("Light's out!");
        }
        
        lightsOut = true;
    }

    private void DecayLight()
    {
        lightDurationTimer -= Time.deltaTime;
        // With lightDuration 5, two seconds of decay leave a timer of 3 and a value of 0.6. The
        // value keeps falling below 0 while Decay lasts.
        SetLightValue(lightDurationTimer / lightDuration);
        Update2DLight();

        if (lightDurationTimer <= 0)
        {
            OnLightsOut();
        }
    }

    private void SetLightValue(float value)
    {
        lightValue = value;
        // The light value is written straight into the slider, which therefore works on a 0-to-1
        // scale.
        lightBarSlider.value = lightValue;

        // With the 0.4 default, 0.39 turns the bar red and 0.4 restores the light colour; the
        // comparison skips reassigning an unchanged colour.
        if (lightValue < lightRedFlashAmount)
        {
            if (lightBarSliderImage.color != GameManager.Instance.RedUIColor)
            {
                lightBarSliderImage.color = GameManager.Instance.RedUIColor;
            }
        }
        else
        {
            if (lightBarSliderImage.color != GameManager.Instance.LightUIColor)
            {
                lightBarSliderImage.color = GameManager.Instance.LightUIColor;
            }
        }
    }

    private void Update2DLight()
    {
        light.intensity = lightValue * lightMaxIntensity;
        // Only the radii have floors, so intensity can reach 0 while the radii stay at their
        // minimums. For example, at 0.2 the intensity is 0.6, the inner radius is max(4, 1.2) = 4
        // and the outer is max(6, 3.4) = 6.
        light.pointLightInnerRadius = Mathf.Max(lightMinInnerRadius, lightValue * lightMaxInnerRadius);
        light.pointLightOuterRadius = Mathf.Max(lightMinOuterRadius, lightValue * lightMaxOuterRadius);
    }
}
