// A stand-in for Unity, not Unity: the components that the game's scripts use, written from how
// they call them. Those that show something say their state in ToString, for the host's look.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Audio;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// Keeps the parameters it is given and gives them back; a set trigger reads as true.
    /// </summary>
    public class Animator : Component
    {
        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public void SetFloat(string name, float value)
        {
            parameters[name] = value;
        }

        public void SetTrigger(string name)
        {
            // The trigger stays true until the name is set again; Unity resets a trigger once a
            // transition consumes it.
            parameters[name] = true;
        }

        public bool GetBool(string name)
        {
            return parameters.TryGetValue(name, out object value) && (bool)value;
        }

        public float GetFloat(string name)
        {
            return parameters.TryGetValue(name, out object value) ? (float)value : 0;
        }

        public override string ToString()
        {
            return "Animator" + string.Concat(parameters.Select(p => FormattableString.Invariant($" {p.Key}={p.Value:0.##}")));
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public float pitch = 1;
        public AudioMixerGroup outputAudioMixerGroup;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine(FormattableString.Invariant($"play {clip.name} volume {volume:0.###} pitch {pitch:0.###}"));
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public override string ToString()
        {
            return "AudioSource " + clip.name + (isPlaying ? " playing" : "");
        }
    }

    public class Collider2D : Component
    {
    }

    public class Rigidbody2D : Component
    {
        public Vector2 position
        {
            get
            {
                return new Vector2(transform.position.x, transform.position.y);
            }
            set
            {
                transform.position = new Vector3(value.x, value.y, transform.position.z);
            }
        }

        /// <summary>
        /// Moves at once; Unity's MovePosition moves the body during the next physics step.
        /// </summary>
        public void MovePosition(Vector2 position)
        {
            this.position = position;
        }

        public override string ToString()
        {
            return "Rigidbody2D " + position;
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object
    {
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private UnityAction calls;

        public void AddListener(UnityAction call)
        {
            calls += call;
        }

        public void Invoke()
        {
            calls?.Invoke();
        }
    }
}

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        /// <summary>
        /// A plain field that takes any number; Unity's Slider clamps value between its minimum and
        /// maximum, 0 and 1 by default.
        /// </summary>
        public float value;

        public override string ToString()
        {
            return FormattableString.Invariant($"Slider {value:0.##}");
        }
    }

    public class Image : Component
    {
        public Color color = new Color(1, 1, 1, 1);

        public override string ToString()
        {
            return "Image " + color;
        }
    }

    public class Button : Component
    {
        public UnityEvent onClick = new UnityEvent();
    }
}

namespace TMPro
{
    /// <summary>
    /// Text set on an active object is shown: printed as `text NAME: TEXT`.
    /// </summary>
    public class TextMeshProUGUI : UnityEngine.Component
    {
        private string shown;
        public float fontSize;

        public string text
        {
            get
            {
                return shown;
            }
            set
            {
                shown = value;
                if (gameObject.activeInHierarchy)
                {
                    Console.WriteLine("text " + gameObject.name + ": " + value);
                }
            }
        }

        public override string ToString()
        {
            return FormattableString.Invariant($"Text \"{text}\" size {fontSize:0.##}");
        }
    }
}

namespace UnityEngine.Experimental.Rendering.Universal
{
    public class Light2D : Component
    {
        public float intensity;
        public float pointLightInnerRadius;
        public float pointLightOuterRadius;

        public override string ToString()
        {
            return FormattableString.Invariant($"Light2D intensity {intensity:0.##} inner {pointLightInnerRadius:0.##} outer {pointLightOuterRadius:0.##}");
        }
    }
}
