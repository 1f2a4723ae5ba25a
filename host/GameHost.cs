// The host: does the engine's part around the game. It loads the scenes, steps the frames, types
// lines into the console, presses buttons, drags and scrolls, and prints what the game shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameHost
{
    public const float FrameTime = 1f / 30f;

    readonly TextWriter m_Out;
    readonly Queue<string> m_Pending = new Queue<string>();
    readonly Dictionary<TMP_Text, List<string>> m_Shown = new Dictionary<TMP_Text, List<string>>();
    readonly Dictionary<TMP_Text, string> m_Seen = new Dictionary<TMP_Text, string>();
    readonly HashSet<Window> m_OpenWindows = new HashSet<Window>();
    readonly Dictionary<Window, string> m_WindowTitles = new Dictionary<Window, string>();
    float m_WaitUntil;
    IEnumerator<bool> m_Gesture;
    Console m_ConsoleSeenAt;
    int m_ConsoleReadyFrame = -1;

    public GameHost(TextWriter output)
    {
        m_Out = output;
    }

    /// <summary>Starts from nothing: registers the scenes and loads the Terminal.</summary>
    public void Start(int seed = 1)
    {
        Engine.Reset();
        ResetGameStatics();
        UnityEngine.Random.InitState(seed);
        Scenes.Register();
        SceneManager.LoadNow(TerminalScene.Name, LoadSceneMode.Single);
        BootSystem.BootComplete += () => m_Out.WriteLine("[desktop]");
    }

    static List<(FieldInfo field, object value)> s_StaticsAtStart;

    /// <summary>Static state of the game's classes back to what a fresh start has: their values
    /// right after their static initialisers ran, recorded the first time.</summary>
    public static void ResetGameStatics()
    {
        if (s_StaticsAtStart == null)
        {
            s_StaticsAtStart = new List<(FieldInfo, object)>();
            foreach (Type t in typeof(Console).Assembly.GetTypes())
            {
                if (t.ContainsGenericParameters)
                    continue;
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly)
                        s_StaticsAtStart.Add((f, f.GetValue(null)));
            }
        }
        foreach (var (field, value) in s_StaticsAtStart)
            field.SetValue(null, value);
    }

    public float Time { get { return UnityEngine.Time.time; } }

    public bool QuitRequested { get { return Application.s_QuitRequested; } }

    /// <summary>True when every queued line and gesture has been carried out.</summary>
    public bool Idle { get { return m_Pending.Count == 0 && m_Gesture == null && UnityEngine.Time.time >= m_WaitUntil; } }

    /// <summary>Queues one line of input: a line to type, or a !command.</summary>
    public void Enqueue(string line)
    {
        m_Pending.Enqueue(line);
    }

    public void Enqueue(params string[] lines)
    {
        foreach (string line in lines)
            m_Pending.Enqueue(line);
    }

    /// <summary>One frame: the next input, the engine's frame, then what changed on screen.</summary>
    public void Step()
    {
        ProcessInput();
        Engine.Step(FrameTime);
        PrintChanges();
    }

    public void Run(float seconds)
    {
        int frames = (int)Math.Ceiling(seconds / FrameTime);
        for (int i = 0; i < frames && !QuitRequested; i++)
            Step();
    }

    /// <summary>Steps until the queued input is done (or the time runs out), then a few frames more.</summary>
    public void RunUntilIdle(float maxSeconds = 120f, float after = 0.5f)
    {
        float end = UnityEngine.Time.time + maxSeconds;
        while (!Idle && UnityEngine.Time.time < end && !QuitRequested)
            Step();
        Run(after);
    }

    #region Input

    void ProcessInput()
    {
        if (m_Gesture != null)
        {
            if (!m_Gesture.MoveNext() || !m_Gesture.Current)
                m_Gesture = null;
            return;
        }
        if (UnityEngine.Time.time < m_WaitUntil || m_Pending.Count == 0)
            return;

        string line = m_Pending.Peek();
        if (line.StartsWith("!"))
        {
            m_Pending.Dequeue();
            HostCommand(line);
            return;
        }
        if (!ConsoleReady())
            return;
        m_Pending.Dequeue();
        Input.Deliver(line + "\n");
    }

    /// <summary>The console window is open, started, and not waiting on a command.</summary>
    bool ConsoleReady()
    {
        Console console = UnityEngine.Object.FindObjectOfType<Console>();
        if (console == null || !console.isActiveAndEnabled || console.WaitingForCommandToFinish)
        {
            m_ConsoleSeenAt = null;
            return false;
        }
        if (m_ConsoleSeenAt != console)
        {
            m_ConsoleSeenAt = console;
            m_ConsoleReadyFrame = UnityEngine.Time.frameCount + 1;
        }
        return UnityEngine.Time.frameCount >= m_ConsoleReadyFrame;
    }

    void HostCommand(string line)
    {
        string[] words = line.Substring(1).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        string rest = line.Length > words[0].Length + 2 ? line.Substring(words[0].Length + 2).Trim() : string.Empty;
        switch (words[0].ToLowerInvariant())
        {
            case "wait":
                m_WaitUntil = UnityEngine.Time.time + ParseFloat(words, 1, 1f);
                break;
            case "screen":
                m_Out.Write(Screen());
                break;
            case "click":
                if (!Click(rest))
                    m_Out.WriteLine("[host] no active button \"" + rest + "\"");
                break;
            case "key":
                Key(rest);
                break;
            case "type":
                Input.Deliver(rest);
                break;
            case "drag":
                if (words.Length < 4)
                {
                    m_Out.WriteLine("[host] usage: !drag NAME DX DY [SECONDS]");
                    break;
                }
                m_Gesture = Drag(words[1], ParseFloat(words, 2, 0f), ParseFloat(words, 3, 0f), ParseFloat(words, 4, 0.5f)).GetEnumerator();
                break;
            case "scroll":
                Scroll(words.Length > 1 ? words[1] : string.Empty, ParseFloat(words, 2, 0f));
                break;
            default:
                m_Out.WriteLine("[host] unknown host command " + words[0]);
                break;
        }
    }

    static float ParseFloat(string[] words, int index, float fallback)
    {
        if (words.Length > index && float.TryParse(words[index], NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
            return value;
        return fallback;
    }

    void Key(string name)
    {
        if (name.Equals("backspace", StringComparison.OrdinalIgnoreCase))
            Input.Deliver("\b");
        else if (name.Equals("enter", StringComparison.OrdinalIgnoreCase) || name.Equals("return", StringComparison.OrdinalIgnoreCase))
            Input.Deliver("\n");
        else if (Enum.TryParse(name, true, out KeyCode key))
            Input.Deliver(string.Empty, new[] { key });
        else
            m_Out.WriteLine("[host] unknown key " + name);
    }

    /// <summary>Presses the active, interactable button named TEXT or labelled TEXT; the front-most wins.</summary>
    public bool Click(string text)
    {
        Button button = FindButton(text);
        if (button == null)
            return false;
        button.onClick.Invoke();
        return true;
    }

    public Button FindButton(string text)
    {
        Button found = null;
        foreach (Button b in ActiveInDrawOrder<Button>())
        {
            if (!b.IsInteractable())
                continue;
            if (Same(b.name, text) || b.GetComponentsInChildren<TMP_Text>().Any(t => Same(t.parsedText, text))
                || b.GetComponentsInChildren<Text>().Any(t => Same(t.text, text)))
                found = b;
        }
        return found;
    }

    static bool Same(string a, string b)
    {
        return string.Equals((a ?? string.Empty).Trim(), b.Trim(), StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>Components on active objects of every loaded scene, in drawing order (later is in front).</summary>
    static IEnumerable<T> ActiveInDrawOrder<T>()
    {
        for (int i = 0; i < SceneManager.sceneCount; i++)
            foreach (GameObject root in SceneManager.GetSceneAt(i).GetRootGameObjects())
                foreach (T c in root.GetComponentsInChildren<T>(false))
                    yield return c;
    }

    public static GameObject FindActive(string name)
    {
        GameObject found = null;
        foreach (Transform t in ActiveInDrawOrder<Transform>())
            if (Same(t.name, name))
                found = t.gameObject;
        return found;
    }

    /// <summary>Press on the object, move the pointer by (dx, dy), hold, let go. Yields once per frame.</summary>
    IEnumerable<bool> Drag(string name, float dx, float dy, float hold)
    {
        GameObject target = FindActive(name);
        if (target == null)
        {
            m_Out.WriteLine("[host] no active object \"" + name + "\"");
            yield break;
        }
        Vector2 start = target.transform.position;
        Vector2 end = start + new Vector2(dx, dy);
        foreach (IPointerDownHandler h in target.GetComponents<IPointerDownHandler>())
            h.OnPointerDown(new PointerEventData(start, Vector2.zero, Vector2.zero));
        foreach (IBeginDragHandler h in target.GetComponents<IBeginDragHandler>())
            h.OnBeginDrag(new PointerEventData(start, Vector2.zero, Vector2.zero));
        yield return true;
        foreach (IDragHandler h in target.GetComponents<IDragHandler>())
            h.OnDrag(new PointerEventData(end, end - start, Vector2.zero));
        float until = UnityEngine.Time.time + hold;
        while (UnityEngine.Time.time < until)
            yield return true;
        if (target == null)
            yield break;
        foreach (IEndDragHandler h in target.GetComponents<IEndDragHandler>())
            h.OnEndDrag(new PointerEventData(end, Vector2.zero, Vector2.zero));
        foreach (IPointerUpHandler h in target.GetComponents<IPointerUpHandler>())
            h.OnPointerUp(new PointerEventData(end, Vector2.zero, Vector2.zero));
    }

    void Scroll(string name, float dy)
    {
        GameObject target = FindActive(name);
        if (target == null)
        {
            m_Out.WriteLine("[host] no active object \"" + name + "\"");
            return;
        }
        foreach (IScrollHandler h in target.GetComponents<IScrollHandler>())
            h.OnScroll(new PointerEventData(target.transform.position, Vector2.zero, new Vector2(0f, dy)));
    }

    #endregion Input

    #region Output

    /// <summary>The texts each open window shows, window by window, then the rest of the desktop.
    /// Texts side by side (same parent) share a line; button labels show in brackets.</summary>
    public string Screen()
    {
        StringWriter w = new StringWriter();
        HashSet<TMP_Text> inWindows = new HashSet<TMP_Text>();
        foreach (Window window in ActiveInDrawOrder<Window>())
        {
            w.WriteLine("--- " + WindowTitle(window) + " ---");
            TMP_Text[] texts = window.GetComponentsInChildren<TMP_Text>();
            inWindows.UnionWith(texts);
            WriteTexts(w, texts.Where(t => t.name != "WindowTitle"));
        }
        w.WriteLine("--- DESKTOP ---");
        WriteTexts(w, ActiveInDrawOrder<TMP_Text>().Where(t => !inWindows.Contains(t)));
        return w.ToString();
    }

    static void WriteTexts(TextWriter w, IEnumerable<TMP_Text> texts)
    {
        Transform line = null;
        string pending = null;
        foreach (TMP_Text t in texts)
        {
            string text = t.parsedText.Trim('\n');
            if (text.Length == 0 || !Visible(t))
                continue;
            if (t.name == "Label" && t.GetComponentInParent<Button>() != null)
                text = "[" + text + "]";
            Button row = t.GetComponentInParent<Button>();
            Transform group = row != null ? row.transform : t.transform.parent;
            if (pending != null && group == line && !text.Contains('\n') && !pending.Contains('\n'))
                pending += "  " + text;
            else
            {
                if (pending != null)
                    w.WriteLine(pending);
                pending = text;
            }
            line = group;
        }
        if (pending != null)
            w.WriteLine(pending);
    }

    static string WindowTitle(Window window)
    {
        TMP_Text title = window.GetComponentsInChildren<TMP_Text>().FirstOrDefault(t => t.name == "WindowTitle");
        return title != null && title.text.Length > 0 ? title.text : window.name.Replace("(Clone)", string.Empty);
    }

    void PrintChanges()
    {
        foreach (Window window in ActiveInDrawOrder<Window>().ToList())
        {
            if (m_OpenWindows.Add(window))
                m_WindowTitles[window] = null;
            string title = WindowTitle(window);
            if (m_WindowTitles[window] == null && window.GetComponent<WindowScaler>().isOpen)
            {
                m_WindowTitles[window] = title;
                m_Out.WriteLine("[window opened: " + title + "]");
            }
        }
        foreach (Window window in m_OpenWindows.ToList())
        {
            if (window != null && window.gameObject.activeInHierarchy)
                continue;
            if (m_WindowTitles[window] != null)
                m_Out.WriteLine("[window closed: " + m_WindowTitles[window] + "]");
            m_OpenWindows.Remove(window);
            m_WindowTitles.Remove(window);
        }

        foreach (TMP_Text text in Watched())
        {
            // A revealing text is printed once it has stood still for a frame, so it shows whole lines.
            string now = Visible(text) ? text.parsedText : string.Empty;
            bool revealing = text.GetComponent<TextReveal>() != null;
            if (revealing && (!m_Seen.TryGetValue(text, out string seen) || seen != now))
            {
                m_Seen[text] = now;
                continue;
            }
            List<string> lines = now.Split('\n').ToList();
            if (!m_Shown.TryGetValue(text, out List<string> shown))
                shown = new List<string>();
            int same = 0;
            while (same < lines.Count && same < shown.Count && lines[same] == shown[same])
                same++;
            for (int i = same; i < lines.Count; i++)
                if (lines[i].Length > 0)
                    m_Out.WriteLine(lines[i]);
            m_Shown[text] = lines;
        }
        foreach (TMP_Text gone in m_Shown.Keys.Where(t => t == null).ToList())
        {
            m_Shown.Remove(gone);
            m_Seen.Remove(gone);
        }
    }

    /// <summary>Not faded out by a canvas group above it, and inside its window's width (windows clip).</summary>
    static bool Visible(Component c)
    {
        if (!CanvasGroup.GroupsAllow(c.transform, g => g.alpha >= 0.05f))
            return false;
        for (Transform t = c.transform; t != null; t = t.parent)
        {
            Window window = t.GetComponent<Window>();
            if (window != null && Math.Abs(c.transform.position.x - t.position.x) > t.GetComponent<RectTransform>().rect.width / 2f + 1f)
                return false;
        }
        return true;
    }

    /// <summary>Texts printed line by line as they change: the console log and the texts marked to follow.</summary>
    static IEnumerable<TMP_Text> Watched()
    {
        foreach (FollowedText f in ActiveInDrawOrder<FollowedText>())
        {
            TMP_Text t = f.GetComponent<TMP_Text>();
            if (t != null)
                yield return t;
        }
    }

    #endregion Output
}
