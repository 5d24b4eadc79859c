/*
 * The score lives on a ScoreSO asset loaded from Resources, not on this component, so every
 * ScoreManager reads and writes the same value. Start registers the first instance, zeroes the
 * stored score if shouldResetScore is set, and refreshes the text.
 */
using UnityEngine;
using TMPro;

public class ScoreManager : MonoBehaviour
{
    public static ScoreManager instance;
    public TextMeshProUGUI text;
    public bool shouldResetScore = false;
    public bool canShowUI = false;

    private ScoreSO scoreData;
    private int score;

    // Start is called before the first frame update
    void Start()
    {
        // A later ScoreManager stays alive, but instance keeps pointing at the first one.
        if (instance == null)
        {
            instance = this;
        }

        scoreData = Resources.Load<ScoreSO>(typeof(ScoreSO).Name);

        if (shouldResetScore)
        {
            scoreData.score = 0;
        }
        UpdateScoreText();
    }
    public void ChangeScore(int coinValue)
    {
        scoreData.score += coinValue;
    }

    public void UpdateScoreText()
    {
        // The text is written only when canShowUI is set; a score of 5 shows as "X5".
        if (canShowUI) text.text = "X" + scoreData.score.ToString();
    }
}
