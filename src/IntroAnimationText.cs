/*
 * Plays intro music, then shows each IntroTextSO entry in turn, one every AnimationDurationPerText
 * seconds, using a countdown in Update. After the last entry's period, one more full period passes
 * before scene index 2 loads. For example, three entries at 10 seconds show at 0, 10 and 20, the
 * final flag is set at 30, and the load starts at 40.
 */
using TMPro;
using UnityEngine;

public class IntroAnimationText : MonoBehaviour
{
    [SerializeField] private Animator anim;
    [SerializeField] private IntroTextSO textData;
    [SerializeField] private TextMeshProUGUI textComponent;
    [SerializeField] private TransitionManager transitionManager;

    private float animationDuration;
    private float animationDurationTimer;
    private int textIndex = 0;
    private bool finalAnimation = false;

    // Start is called before the first frame update
    void Start()
    {
        AudioManager.instance.Play("IntroAnimationMusic");
        animationDuration = textData.AnimationDurationPerText;
        // The animator gets the reciprocal of the duration; a 10-second duration gives 0.1.
        anim.SetFloat("AnimationTime", 1 / animationDuration);
        ShowNextText();
    }

    // Update is called once per frame
    void Update()
    {
        animationDurationTimer -= Time.deltaTime;

        if (animationDurationTimer <= 0)
        {
            if (finalAnimation)
            {
                transitionManager.LoadSceneAtIndex(2);
            }
            else
            {
                ShowNextText();
            }

            
        }
    }

    private void ShowNextText()
    {
        // The timer is reset before the count check, so the final period after the last entry also
        // lasts the full duration. With an empty list, that period starts straight from Start.
        animationDurationTimer = animationDuration;
        if (textIndex >= textData.TextEntries.Count)
        {
            finalAnimation = true;
            return;
        }
        textComponent.text = textData.TextEntries[textIndex];
        textIndex++;
    }
}
