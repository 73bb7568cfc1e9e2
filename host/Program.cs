using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The console host: options, the first scene, then one command a line from standard input.
public static class Program
{
    public static bool Quit;

    static Program()
    {
        Application.quitting += () => Quit = true;
    }

    public static void Main(string[] args)
    {
        Start(args);
        string line;
        while (!Quit && (line = Console.ReadLine()) != null) Console.Write(Command(line));
    }

    // Options: --scene NAME, --handheld, --online, --sound; every start sets all four.
    public static void Start(params string[] args)
    {
        List<string> a = new List<string>(args);
        int scene = a.IndexOf("--scene");
        bool handheld = a.Contains("--handheld");
        SystemInfo.deviceType = handheld ? DeviceType.Handheld : DeviceType.Desktop;
        SystemInfo.supportsGyroscope = handheld;
        Application.internetReachability = a.Contains("--online") ? NetworkReachability.ReachableViaLocalAreaNetwork
            : NetworkReachability.NotReachable;
        AudioSource.printPlays = a.Contains("--sound");
        Quit = false;
        Scenes.Register();
        SceneManager.LoadScene(scene >= 0 ? a[scene + 1] : "Entrance RBO");
        Engine.Frame();
    }

    // One command; returns what it prints (sounds, links and scene loads print as they happen).
    public static string Command(string line)
    {
        string[] w = line.Trim().Split(' ');
        string rest = line.Trim().Substring(w[0].Length).Trim();
        try
        {
            switch (w[0])
            {
                case "wait":
                    for (int i = 0; i < Math.Round(F(w[1]) / 0.02f) && !Quit; i++) Engine.Frame();
                    return "";
                case "mouse":
                    Input.mousePosition = new Vector3(F(w[1]), F(w[2]), 0);
                    return "";
                case "gyro":
                    Input.gyro.rotationRateUnbiased = new Vector3(F(w[1]), F(w[2]), F(w[3]));
                    return "";
                case "type":
                    TouchScreenKeyboard.Finish(rest);
                    return "";
                case "click":
                    return Click(w);
                case "show":
                    return Show();
                case "where":
                    return Where(rest);
                case "":
                    return "";
            }
            return "unknown command: " + line + "\n";
        }
        catch (Exception e)
        {
            return "error: " + (e.InnerException ?? e).Message + "\n";
        }
    }

    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static string N(float f) => f.ToString("0.##", CultureInfo.InvariantCulture);

    // The active object at a "/" path from a root.
    static GameObject Find(string path)
    {
        int slash = path.IndexOf('/');
        foreach (GameObject root in Engine.Roots)
        {
            if (root.name != (slash < 0 ? path : path.Substring(0, slash))) continue;
            Transform t = slash < 0 ? root.transform : root.transform.Find(path.Substring(slash + 1));
            if (t && t.gameObject.activeInHierarchy) return t.gameObject;
        }
        return null;
    }

    // click PATH METHOD [ARG...]: the longest leading words naming an active object are the path;
    // the method is looked up on that object, then on its parents (a button calling its panel's script).
    static string Click(string[] w)
    {
        for (int n = w.Length - 2; n >= 1; n--)
        {
            GameObject g = Find(string.Join(" ", w, 1, n));
            if (!g) continue;
            for (Transform t = g.transform; t; t = t.parent)
            {
                foreach (MonoBehaviour m in t.GetComponentsInChildren<MonoBehaviour>())
                {
                    MethodInfo method = m.gameObject == t.gameObject ? m.GetType().GetMethod(w[n + 1]) : null;
                    if (method == null) continue;
                    ParameterInfo[] ps = method.GetParameters();
                    object[] args = new object[ps.Length];
                    for (int i = 0; i < ps.Length; i++)
                    {
                        Type type = ps[i].ParameterType;
                        args[i] = n + 2 + i < w.Length ? Convert.ChangeType(w[n + 2 + i], type, CultureInfo.InvariantCulture)
                            : ps[i].HasDefaultValue ? ps[i].DefaultValue : type.IsValueType ? Activator.CreateInstance(type) : null;
                    }
                    method.Invoke(m, args);
                    return "";
                }
            }
            return "no method " + w[n + 1] + " at " + string.Join(" ", w, 1, n) + "\n";
        }
        return "no active object: " + string.Join(" ", w, 1, w.Length - 1) + "\n";
    }

    // The screen as text: texts, sliders, image fills and input fields under the canvases, then the roots.
    static string Show()
    {
        StringBuilder sb = new StringBuilder("== " + SceneManager.GetActiveScene().name + " ==\n");
        Dictionary<string, int> roots = new Dictionary<string, int>();
        foreach (GameObject root in Engine.Roots)
        {
            Walk(root.transform, root.name, false, sb);
            roots[root.name] = roots.TryGetValue(root.name, out int n) ? n + 1 : 1;
        }
        List<string> counts = new List<string>();
        foreach (KeyValuePair<string, int> r in roots) counts.Add(r.Key + " x" + r.Value);
        return sb.Append("roots: " + string.Join(", ", counts) + "\n").ToString();
    }

    static void Walk(Transform t, string path, bool ui, StringBuilder sb)
    {
        GameObject g = t.gameObject;
        if (!g.activeInHierarchy) return;
        ui |= g.GetComponent<Canvas>();
        Text text = g.GetComponent<Text>();
        Slider slider = g.GetComponent<Slider>();
        Image image = g.GetComponent<Image>();
        InputField field = g.GetComponent<InputField>();
        if (ui && text && text.enabled) sb.Append(path + ": " + text.text + "\n");
        if (ui && slider) sb.Append(path + ": " + N(slider.value) + "/" + N(slider.maxValue) + "\n");
        if (ui && image && image.enabled) sb.Append(path + ": fill " + N(image.fillAmount) + "\n");
        if (field) sb.Append(path + ": [" + field.text + "]\n");
        for (int i = 0; i < t.childCount; i++) Walk(t.GetChild(i), path + "/" + t.GetChild(i).name, ui, sb);
    }

    // where PATH: an object's position and turn, and its mesh's heights if it has one.
    static string Where(string path)
    {
        GameObject g = Find(path);
        if (!g) return "no active object: " + path + "\n";
        Vector3 p = g.transform.position, e = g.transform.eulerAngles;
        string s = path + " at " + N(p.x) + " " + N(p.y) + " " + N(p.z) + " turned " + N(e.x) + " " + N(e.y) + " " + N(e.z);
        Vector3[] v = g.GetComponent<MeshFilter>() ? g.GetComponent<MeshFilter>().mesh.vertices : new Vector3[0];
        float lo = float.MaxValue, hi = float.MinValue;
        foreach (Vector3 x in v)
        {
            lo = Math.Min(lo, x.y);
            hi = Math.Max(hi, x.y);
        }
        return s + (v.Length > 0 ? ", mesh " + v.Length + " vertices, heights " + N(lo) + " to " + N(hi) : "") + "\n";
    }
}

// Sends what one of the game's clips would call at its end: METHOD on TARGET, LENGTH seconds after the
// Animator's FLAG turns on (the countdown, counted from zero each time its object is turned back on), or,
// without a flag, after the object is put on a canvas (the score popup).
public class ClipEvents : MonoBehaviour
{
    public MonoBehaviour target;
    public string method, flag;
    public float length;
    float time;

    void OnEnable()
    {
        time = 0;
    }

    void Update()
    {
        Animator animator = GetComponent<Animator>();
        if (flag != null ? !(animator && animator.GetBool(flag)) : !GetComponentInParent<Canvas>())
        {
            time = 0;
            return;
        }
        time += Time.deltaTime;
        if (time >= length - 0.001f)
        {
            time = 0;
            target.GetType().GetMethod(method).Invoke(target, null);
        }
    }
}
