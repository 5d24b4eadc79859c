/*
 * Adds coinValue to the shared score once, plays a pickup sound, refreshes the score text and
 * destroys the object; isTaken blocks a second call made before the destroy takes effect.
 */
using UnityEngine;

public class CollectableControl : MonoBehaviour
{
    public bool isTaken = false;
    public int coinValue = 1;
    public int savedCoinValue = 1;
    
    public void CollectCollectible()
    {
        if (!isTaken)
        {
            isTaken = true;
            Debug.Log("Collectable collected");
            AudioManager.instance.Play("CollectablePickup");
            ScoreManager.instance.ChangeScore(coinValue);
            ScoreManager.instance.UpdateScoreText();
            Destroy(gameObject);
        }
    }
}
