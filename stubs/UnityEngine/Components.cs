// Plain stand-in for the Unity engine: animator, audio, sprites, saved preferences, resources and scenes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Keeps its bool parameters; no state plays.</summary>
    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
        /// <summary>
        /// Always gives a default state, whose normalizedTime is 0 and whose IsName is false,
        /// unlike Unity, which reports the state that is playing.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo();
        public bool IsInTransition(int layerIndex) => false;

        internal override Component Copy()
        {
            var copy = (Animator)base.Copy();
            copy.bools = new Dictionary<string, bool>(bools);
            return copy;
        }
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime => 0f;
        public bool IsName(string name) => false;
    }

    public class StateMachineBehaviour
    {
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class AudioClip : Object { }

    /// <summary>Keeps what it is told; no sound is made.</summary>
    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) { }
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool enabled = true;
    }

    /// <summary>Int and float values by key, kept in PlayerPrefs.txt in the working folder.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, object> values;

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(FileName))
                    foreach (string[] parts in File.ReadAllLines(FileName).Select(l => l.Split('\t')))
                        values[parts[0]] = parts[1] == "int" ? (object)int.Parse(parts[2], CultureInfo.InvariantCulture) : float.Parse(parts[2], CultureInfo.InvariantCulture);
                return values;
            }
        }

        /// <summary>Every key and its value, for the host to list.</summary>
        public static IReadOnlyDictionary<string, object> All => Values;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteAll() => Values.Clear();
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void SetFloat(string key, float value) => Values[key] = value;
        public static int GetInt(string key) => Values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static float GetFloat(string key) => Values.TryGetValue(key, out object v) && v is float f ? f : 0f;

        public static void Save()
        {
            File.WriteAllLines(FileName, Values.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "float") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        }
    }

    /// <summary>Loads from the Resources folder beside the assemblies.</summary>
    public static class Resources
    {
        public static T[] LoadAll<T>(string path) where T : Object, new()
        {
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string folder = Path.GetDirectoryName(full);
            IEnumerable<string> files = Directory.Exists(full) ? Directory.GetFiles(full)
                : Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(full) + ".*") : new string[0];
            return files.Select(f => new T { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Builds a scene by name; the host sets it.</summary>
        public static Action<string> sceneBuilder;

        /// <summary>
        /// Builds the new scene at once after clearing the loop, unlike Unity, which completes a
        /// LoadScene in the next frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            PlayerLoop.Clear();
            sceneBuilder(sceneName);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class ToggleGroup : Behaviour
    {
        internal readonly List<Toggle> toggles = new List<Toggle>();

        public bool AnyTogglesOn() => toggles.Any(t => t.isOn);
    }

    /// <summary>A toggle turned on turns the others of its group off.</summary>
    public class Toggle : Behaviour
    {
        bool on;
        ToggleGroup inGroup;

        public ToggleGroup group
        {
            get => inGroup;
            set
            {
                inGroup?.toggles.Remove(this);
                inGroup = value;
                inGroup?.toggles.Add(this);
            }
        }

        public bool isOn
        {
            get => on;
            // Sets the flag without raising any event, unlike Unity's Toggle, which invokes
            // onValueChanged when isOn changes.
            set
            {
                on = value;
                if (value && inGroup != null)
                    foreach (Toggle other in inGroup.toggles.Where(t => t != this)) other.on = false;
            }
        }
    }
}
