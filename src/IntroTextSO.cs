/*
 * Holds the intro text lines and the seconds each stays on screen, read by IntroAnimationText.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObjects/IntroTextSO")]
public class IntroTextSO : ScriptableObject
{
    public List<string> TextEntries;
    public float AnimationDurationPerText = 10f;
}
