/*
 * Asset holding the running score, which ScoreManager loads by this type's name and updates.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObjects/ScoreSO")]
public class ScoreSO: ScriptableObject
{
    public int score;
}
