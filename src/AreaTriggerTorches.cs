using System.Collections.Generic;
using UnityEngine;

public class AreaTriggerTorches : MonoBehaviour
{
    [SerializeField] private List<TorchControl> torchesToAffect;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Fires on every player entry. TriggerLight skips torches that are already lit, so re-entering
    /// changes nothing.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            foreach (TorchControl torch in torchesToAffect)
            {
                torch.TriggerLight();
            }
        }
    }
}
