// Stand-in for the Unity engine's input (Input, KeyCode, Touch), written for this project from the
// scripts' calls; it is not Unity's code. The host sets the input through Engine.
using System.Collections.Generic;

namespace UnityEngine;

public enum KeyCode
{
    None = 0, Return = 13, Escape = 27, Space = 32,
    A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
    UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276
}

public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

public struct Touch
{
    public int fingerId;
    public Vector2 position;
    public Vector2 deltaPosition;
    public TouchPhase phase;
}

public static class Input
{
    internal static HashSet<KeyCode> held = new(), heldBefore = new();
    internal static bool mouseHeld, mouseDown;
    internal static Vector3 mouse;
    internal static Touch[] touchList = new Touch[0];
    internal static Dictionary<string, float> axes = new();

    public static bool GetKey(KeyCode key) => held.Contains(key);
    public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !heldBefore.Contains(key);
    public static bool GetKeyUp(KeyCode key) => !held.Contains(key) && heldBefore.Contains(key);

    public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;

    /// <summary>Pixels from the bottom-left corner.</summary>
    public static Vector3 mousePosition => mouse;

    public static Touch[] touches => (Touch[])touchList.Clone();

    public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
}
