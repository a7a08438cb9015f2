// A plain stand-in for the game engine's renderers, materials, animators, sound, camera and UI:
// they keep what the scripts write, so that the host can show it. Nothing is drawn or heard.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;

        // As in the engine, reading material first gives this renderer its own copy of a shared one.
        public Material material
        {
            get
            {
                if (sharedMaterial != null && sharedMaterial.owner != this)
                {
                    sharedMaterial = new Material(sharedMaterial) { owner = this };
                }
                return sharedMaterial;
            }
            set { sharedMaterial = value; }
        }

        public Bounds bounds
        {
            // Only the centre is set in this stub, with zero size, unlike Unity, where bounds
            // encloses the rendered mesh.
            get { return new Bounds { center = transform.position }; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }
    }

    public class Material : Object
    {
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        internal Renderer owner;

        public Material()
        {
            color = new Color(1, 1, 1, 1);
        }

        public Material(Material source)
        {
            name = source.name;
            colors = new Dictionary<string, Color>(source.colors);
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public void SetColor(string name, Color value)
        {
            colors[name] = value;
        }

        public Color GetColor(string name)
        {
            return colors.TryGetValue(name, out Color value) ? value : new Color(0, 0, 0, 0);
        }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, int> integers = new Dictionary<string, int>();
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public float speed = 1;

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }

        public void SetTrigger(string name)
        {
            bools[name] = true;
        }

        public void SetInteger(string name, int value)
        {
            integers[name] = value;
        }

        public int GetInteger(string name)
        {
            return integers.TryGetValue(name, out int value) ? value : 0;
        }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1;
        public AudioClip clip;
        float playedAt = float.MinValue;

        public bool isPlaying
        {
            get { return clip != null && Time.unscaledTime - playedAt < clip.length; }
        }

        public void Play()
        {
            playedAt = Time.unscaledTime;
        }
    }

    // Looks straight down on a 16:9 screen of 1920 by 1080: x across, z up the screen.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); }
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            // This stub uses a fixed 16:9 framing that ignores the camera's rotation, with z as
            // minus the height difference. Unity uses the camera's full transform and aspect, and
            // its z is the distance in front of the camera.
            return new Vector3(d.x / (orthographicSize * 32 / 9) + 0.5f, d.z / (orthographicSize * 2) + 0.5f, -d.y);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * 1920, v.y * 1080, v.z);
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
        float fill = 1;
        public Color color = new Color(1, 1, 1, 1);

        public float fillAmount
        {
            get { return fill; }
            set { fill = System.Math.Clamp(value, 0, 1); }
        }
    }
}
