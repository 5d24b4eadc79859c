/*
 * Holds the list of Sound definitions that AudioManager loads from Resources by this type's name.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObjects/AudioSourcesSO")]
public class AudioSourcesSO: ScriptableObject
{
    public List<Sound> Sounds;
}
