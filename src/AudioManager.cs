/*
 * Loads a ScriptableObject of sound definitions from Resources. Each definition gets its own
 * AudioSource on this object, routed to one mixer group. Sounds are played by name, with random
 * volume and pitch jitter. A static instance lets other scripts reach it. After a "GameEnd" event,
 * the play methods play nothing and return null, while StopSound still stops sources.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;
    public AudioMixerGroup mixerGroup;

    private AudioSourcesSO audioSources;
    private bool m_GameRunning = true;
    private List<Sound> sounds;
    private UnityAction gameEndListener;

    private void Awake()
    {
        // Resources.Load finds the asset by the type's name, so it must be called "AudioSourcesSO"
        // and sit in a Resources folder.
        audioSources = Resources.Load<AudioSourcesSO>(typeof(AudioSourcesSO).Name);
        sounds = audioSources.Sounds;

        // A second instance destroys itself and leaves the first, with its sources, as instance.
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            instance = this;
        }

        foreach (Sound s in sounds)
        {
            // Each Sound owns one source, so playing the same name again restarts that source
            // instead of layering a second copy.
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;
            s.source.loop = s.loop;
            s.source.outputAudioMixerGroup = mixerGroup;
        }

        // The delegate is built once and kept, so StopListening removes the same instance that
        // StartListening added.
        gameEndListener = new UnityAction(OnGameEnd);
    }

    private void OnEnable()
    {
        EventManager.StartListening("GameEnd", gameEndListener);
    }

    private void OnDisable()
    {
        EventManager.StopListening("GameEnd", gameEndListener);
    }

    public Sound Play(string sound)
    {
        if (!m_GameRunning)
        {
            return null;
        }
        Sound s = sounds.Find(item => item.name == sound);

        if (s == null)
        {
            Debug.LogWarning("Sound: " + sound + " not found!");
            return null;
        }

        // The variance is split around the base value. For example, volume 0.75 with variance 0.1
        // gives a factor between 0.95 and 1.05, so a volume of about 0.71 to 0.79.
        s.source.volume = s.volume * (1f + Random.Range(-s.volumeVariance / 2f, s.volumeVariance / 2f));
        s.source.pitch = s.pitch * (1f + Random.Range(-s.pitchVariance / 2f, s.pitchVariance / 2f));

        s.source.Play();

        return s;
    }

    public void PlayRandomFrom(string sound1, string sound2, string sound3)
    {
        if (!m_GameRunning)
        {
            return;
        }

        // The integer overload excludes the upper bound, so idx is 0, 1 or 2, and 0 falls through
        // to sound3. Each sound has a one-in-three chance.
        int idx = Random.Range(0, 3);

        if (idx == 1)
        {
            Play(sound1);
        }
        else if (idx == 2)
        {
            Play(sound2);
        }
        else
        {
            Play(sound3);
        }
    }

    public Sound PlayRandomFrom(string sound1, string sound2)
    {
        if (!m_GameRunning)
        {
            return null;
        }

        // The integer overload excludes the upper bound, so idx is 0 or 1 and one of the two
        // branches returns.
        int idx = Random.Range(0, 2);

        if (idx == 0)
        {
            return Play(sound1);
        }
        else if (idx == 1)
        {
            return Play(sound2);
        }

        return null;
    }

    /// <summary>
    /// This still works after GameEnd, so callers can stop sounds that are already playing.
    /// </summary>
    public void StopSound(Sound sound)
    {
        if (sound == null)
        {
            Debug.LogError("Null sound asked to be stopped " + StackTraceUtility.ExtractStackTrace());
            return;
        }

        sound.source.Stop();
    }

    private void OnGameEnd()
    {
        m_GameRunning = false;
    }
}
