// Stand-in for the Unity engine's immediate-mode GUI (GUI, GUISkin, GUIStyle, Event), written for
// this project from the scripts' calls; it is not Unity's code. Nothing is drawn: the Repaint pass
// records each control for the host (Engine.Drawn).
using System.Collections.Generic;

namespace UnityEngine;

public enum EventType { MouseDown = 0, MouseUp = 1, MouseDrag = 3, Repaint = 7, Used = 12 }

public enum TextAnchor
{
    UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight
}

/// <summary>The event an OnGUI pass handles; mousePosition is from the top-left corner.</summary>
public class Event
{
    public EventType type;
    public Vector2 mousePosition;
    public Vector2 delta;

    public static Event current { get; internal set; }
}

public class GUIStyleState
{
    public Texture2D background;
    public Color textColor;
}

public class GUIStyle
{
    public string name = "";
    public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState();
    public GUIStyleState active = new GUIStyleState(), focused = new GUIStyleState();
    public RectOffset border = new RectOffset(), padding = new RectOffset();
    public TextAnchor alignment;
    public int fontSize;
    public float fixedWidth, fixedHeight;
}

public sealed class GUISettings
{
    public bool doubleClickSelectsWord = true, tripleClickSelectsLine = true;
    public Color cursorColor = Color.white, selectionColor;
    public float cursorFlashSpeed = -1f;
}

public sealed class GUISkin : ScriptableObject
{
    public GUIStyle label = Named("label"), box = Named("box"), button = Named("button");
    public GUIStyle textField = Named("textfield"), textArea = Named("textarea");
    public GUIStyle verticalScrollbar = Named("verticalscrollbar"), verticalScrollbarThumb = Named("verticalscrollbarthumb");
    public GUIStyle horizontalScrollbarThumb = Named("horizontalscrollbarthumb");
    public GUISettings settings = new GUISettings();

    static GUIStyle Named(string n) { return new GUIStyle { name = n }; }

    public GUIStyle GetStyle(string styleName)
    {
        foreach (GUIStyle s in new[] { label, box, button, textField, textArea, verticalScrollbar, verticalScrollbarThumb, horizontalScrollbarThumb })
            if (string.Equals(s.name, styleName, System.StringComparison.OrdinalIgnoreCase)) return s;
        Debug.LogWarning("Unable to find style '" + styleName + "' in skin '" + name + "'");
        return new GUIStyle();
    }
}

public static class GUI
{
    internal static GUISkin defaultSkin = new GUISkin();
    internal static List<Engine.Control> drawing;
    internal static string typed;
    static GUISkin current = defaultSkin;
    static Vector2 offset;
    static Stack<Vector2> scrolls = new Stack<Vector2>();

    /// <summary>Back to the default skin (null sets it too) at the start of every OnGUI call.</summary>
    public static GUISkin skin { get { return current; } set { current = value ?? defaultSkin; } }
    public static Color color { get; set; } = Color.white;

    internal static void BeginCall()
    {
        current = defaultSkin;
        color = Color.white;
        offset = Vector2.zero;
        scrolls.Clear();
    }

    static void Record(string kind, Rect r, string text)
    {
        if (drawing != null && Event.current != null && Event.current.type == EventType.Repaint)
            drawing.Add(new Engine.Control { Kind = kind, Rect = new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height), Text = text });
    }

    public static bool Button(Rect position, string text) => Button(position, text, skin.button);

    /// <summary>True on a MouseUp inside it, which it then uses up.</summary>
    public static bool Button(Rect position, string text, GUIStyle style)
    {
        Record("Button", position, text);
        Event e = Event.current;
        if (e == null || e.type != EventType.MouseUp || !position.Contains(e.mousePosition)) return false;
        e.type = EventType.Used;
        return true;
    }

    /// <summary>True in the Repaint pass while the left button is held over it.</summary>
    public static bool RepeatButton(Rect position, string text)
    {
        Record("RepeatButton", position, text);
        Event e = Event.current;
        return e != null && e.type == EventType.Repaint && Input.mouseHeld && position.Contains(e.mousePosition);
    }

    public static void Label(Rect position, string text) => Record("Label", position, text);
    public static void Box(Rect position, string text) => Record("Box", position, text);
    public static void Box(Rect position, string text, GUIStyle style) => Record("Box", position, text);

    /// <summary>Gives back what the host typed this frame (Engine.TypeText), else text.</summary>
    public static string TextField(Rect position, string text)
    {
        if (typed != null) text = typed;
        Record("TextField", position, text);
        return text;
    }

    /// <summary>Controls inside are offset by position - scrollPosition until EndScrollView.</summary>
    public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
    {
        Vector2 shift = new Vector2(position.x - scrollPosition.x, position.y - scrollPosition.y);
        scrolls.Push(shift);
        offset += shift;
        if (Event.current != null) Event.current.mousePosition -= shift;
        return scrollPosition;
    }

    public static void EndScrollView()
    {
        Vector2 shift = scrolls.Pop();
        offset -= shift;
        if (Event.current != null) Event.current.mousePosition += shift;
    }
}
