// Stand-in for the Unity engine (not Unity's code): rendering, audio and camera components hold values only.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera tagged "MainCamera".</summary>
        public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); } }
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>The point in the camera's view: x and y from 0 to 1 across the view, z the distance in front.</summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var v = transform.InverseTransformPoint(position);
            float halfHeight = orthographic ? orthographicSize : Mathf.Abs(v.z) * (float)System.Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            if (halfHeight == 0f) return new Vector3(0.5f, 0.5f, v.z);
            return new Vector3(v.x / (2f * halfHeight * aspect) + 0.5f, v.y / (2f * halfHeight) + 0.5f, v.z);
        }
    }

    public class AudioSource : Behaviour
    {
        /// <summary>The clips started with PlayOneShot, last one last.</summary>
        public AudioClip lastOneShot { get; private set; }
        public void PlayOneShot(AudioClip shot) { lastOneShot = shot; }
    }

    public struct AnimatorStateInfo
    {
        public float length;
    }

    /// <summary>Keeps the parameters it is given; nothing is animated. Every state lasts one second.</summary>
    public class Animator : Behaviour
    {
        readonly System.Collections.Generic.Dictionary<string, object> parameters = new System.Collections.Generic.Dictionary<string, object>();
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public void SetTrigger(string name) { parameters[name] = true; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out var v) && v is bool b && b; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { length = 1f }; }
    }

    public class Renderer : Component
    {
        Material instance;
        public bool enabled { get; set; } = true;
        public Material sharedMaterial { get; set; }
        /// <summary>This renderer's own copy of its shared material, made on first use.</summary>
        public Material material
        {
            get
            {
                if (instance == null)
                {
                    instance = sharedMaterial == null ? new Material() : (Material)Instantiate(sharedMaterial, Vector3.zero, Quaternion.identity);
                    sharedMaterial = instance;
                }
                return instance;
            }
            set { instance = value; sharedMaterial = value; }
        }
    }
    public class MeshRenderer : Renderer { }
}

namespace UnityEngine.Audio
{
    /// <summary>Keeps the exposed parameters it is given; nothing is heard.</summary>
    public class AudioMixer : Object
    {
        readonly System.Collections.Generic.Dictionary<string, float> parameters = new System.Collections.Generic.Dictionary<string, float>();
        public bool SetFloat(string name, float value) { parameters[name] = value; return true; }
    }
}
