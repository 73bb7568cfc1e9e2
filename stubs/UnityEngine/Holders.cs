// Stand-in for the Unity engine (UnityEngine): value holders for animation, sound, rendering and meshes.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        readonly Dictionary<int, float> weights = new Dictionary<int, float>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public void SetInteger(string name, int value) => ints[name] = value;
        public void SetLayerWeight(int layer, float weight) => weights[layer] = weight;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
        public int GetInteger(string name) => ints.TryGetValue(name, out int v) ? v : 0;
    }

    public class AnimationClip : Object { public float length; }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        /// <summary>
        /// Does nothing here, whereas Unity's Play starts the clip.
        /// </summary>
        public void Play() { }
    }

    public class AudioClip : Object { public float length; }

    public class AudioSource : Behaviour
    {
        public static bool printPlays;
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        /// <summary>
        /// Unlike Unity, no sound is played: this only prints the clip's name and volume when
        /// printPlays is set.
        /// </summary>
        public void Play() => Print(clip);
        public void PlayOneShot(AudioClip clip) => Print(clip);
        void Print(AudioClip c)
        {
            if (printPlays && c) Console.WriteLine("sound: " + c.name + " at " + volume.ToString("0.###", CultureInfo.InvariantCulture));
        }
    }

    public class Renderer : Component
    {
        public Rendering.ShadowCastingMode shadowCastingMode = Rendering.ShadowCastingMode.On;
        public bool receiveShadows = true;
    }

    public class Mesh : Object
    {
        Vector3[] verts = new Vector3[0], norms = new Vector3[0];
        Vector2[] uvs = new Vector2[0];
        int[] tris = new int[0];
        public Vector3[] vertices { get => (Vector3[])verts.Clone(); set => verts = (Vector3[])value.Clone(); }
        public void SetVertices(List<Vector3> v) => verts = v.ToArray();
        public void SetNormals(List<Vector3> n) => norms = n.ToArray();
        public void SetUVs(int channel, List<Vector2> u) => uvs = u.ToArray();
        public void SetTriangles(List<int> t, int submesh) => tris = t.ToArray();
    }

    public class MeshFilter : Component
    {
        Mesh m;
        public Mesh mesh { get => m ?? (m = new Mesh()); set => m = value; }
    }

    public class Projector : Behaviour { }
    public class Canvas : Behaviour { }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On }
}
