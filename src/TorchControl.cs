using UnityEngine;

public class TorchControl : MonoBehaviour
{
    /// <summary>
    /// Also sets the animator's CanBeLitByPlayer flag in Start.
    /// </summary>
    [SerializeField] private bool canBeLit = true;
    [SerializeField] private GameObject light;
    [SerializeField] private bool isLit;
    [SerializeField] private Animator animTorch;

    // Start is called before the first frame update
    void Start()
    {
        // Brings the light object and animator in line with the serialized isLit.
        light.SetActive(isLit);
        animTorch.SetBool("CanBeLitByPlayer", canBeLit);
        if (isLit)
        {
            animTorch.SetTrigger("LightingTorch");
        }
    }

    /// <summary>
    /// On an unlit torch, this lights it. On a lit torch, it raises PlayerRefilLightInteract so the
    /// player's torch refills.
    /// </summary>
    public void LightTorch()
    {
        if (!canBeLit)
        {
            Debug.LogError("Trying to lit an unlitable torch. What happened?");
            return;
        }

        if (!isLit)
        {
            isLit = true;
            light.SetActive(true);
            animTorch.SetTrigger("LightingTorch");
            ActivateLightSound();
        }
        else
        {
            EventManager.TriggerEvent("PlayerRefilLightInteract");
        }

            
    }

    /// <summary>
    /// Area-trigger path. It shows the light object as LightTorch does, uses a different animation
    /// trigger, and raises no refill event.
    /// </summary>
    public void TriggerLight()
    {
        if (!isLit)
        {
            isLit = true;
            light.SetActive(true);
            animTorch.SetTrigger("LitByTrigger");
            ActivateLightSound();
        }
    }

    private void ActivateLightSound()
    {
        AudioManager.instance.Play("TorchLight");
    }
}
