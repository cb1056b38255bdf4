// Stand-in for the Unity engine's plain components and assets (audio, rendering, camera, physics,
// animator), written for this project from the scripts' calls; it is not Unity's code. Nothing is
// drawn or played: they keep the state the scripts set and read.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public sealed class AudioClip : Object
{
    public int samples { get; private set; }
    public int channels { get; private set; }
    public int frequency { get; private set; }
    public float length => frequency > 0 ? (float)samples / frequency : 0f;
    public bool isReadyToPlay => true;

    AudioClip() { }

    public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
        new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
}

public class AudioSource : Behaviour
{
    public AudioClip clip;
    public bool loop;
    public float volume = 1f;
    public bool playOnAwake = true;
    bool playing;
    float startTime;

    public void Play() { playing = true; startTime = Time.time; }
    public void Stop() { playing = false; }

    /// <summary>From Play until Stop or, unless looping, until the clip's length has passed.</summary>
    public bool isPlaying => playing && clip != null && (loop || Time.time - startTime < clip.length);
}

public class Shader : Object
{
    /// <summary>
    /// Every name gives a new Shader here, unlike Unity, which returns null for a shader it cannot
    /// find.
    /// </summary>
    public static Shader Find(string name) => new Shader { name = name };
}

public class Material : Object
{
    Dictionary<string, Texture> textures = new();

    internal Material() { }
    /// <summary>
    /// The shader argument is ignored and not kept, whereas a Unity material renders with the
    /// shader it is given.
    /// </summary>
    public Material(Shader shader) { }

    public void SetTexture(string name, Texture value) { textures[name] = value; }

    public Texture GetTexture(string name) => textures.TryGetValue(name, out Texture t) ? t : null;
}

public class Texture : Object
{
    public int width { get; protected set; }
    public int height { get; protected set; }
}

public enum TextureFormat { ARGB32 = 5 }

/// <summary>Only its size is kept; pixels are not stored.</summary>
public class Texture2D : Texture
{
    public Texture2D(int width, int height)
    {
        this.width = width;
        this.height = height;
    }

    public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height) { }

    public void SetPixel(int x, int y, Color color) { }
    public void Apply() { }
}

public class TextAsset : Object
{
    public string text { get; private set; }
    public TextAsset(string text) { this.text = text; }
    public override string ToString() => text;
}

public class Renderer : Component
{
    Material mat;
    public bool enabled = true;

    /// <summary>This renderer's own material, made on first use.</summary>
    public Material material { get => mat ??= new Material(); set => mat = value; }
}

public class MeshRenderer : Renderer { }

public class Font : Object { public Material material; }

public class TextMesh : Component
{
    public string text = "";
    public Font font;
}

public class Camera : Behaviour
{
    /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
    public static Camera main
    {
        get
        {
            foreach (GameObject go in Engine.objects)
                if (go.activeInHierarchy && go.tag == "MainCamera")
                    foreach (Component c in go.components)
                        if (c is Camera cam && cam.enabled) return cam;
            return null;
        }
    }

    /// <summary>Pixels from the bottom-left, z the depth; a 60 degree vertical field of view.</summary>
    public Vector3 WorldToScreenPoint(Vector3 position)
    {
        Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
        // f is the focal length in pixels for the fixed angle: half the screen height over tan
        // 30°, e.g. 360 / 0.577 ≈ 623.5 on a 720 px screen; Unity takes the angle from the
        // camera's fieldOfView instead.
        float f = Screen.height / 2f / (float)Math.Tan(Math.PI / 6);
        return new Vector3(Screen.width / 2f + p.x * f / p.z, Screen.height / 2f + p.y * f / p.z, p.z);
    }
}

public class Collider : Component { public bool enabled = true; }

public class BoxCollider : Collider
{
    public Vector3 center = Vector3.zero;
    public Vector3 size = Vector3.one;
}

public class Rigidbody : Component { public bool useGravity = true; }

public struct RaycastHit
{
    public Vector3 point;
    public float distance;
    public Collider collider;
}

public static class Physics
{
    /// <summary>The nearest enabled BoxCollider of an active object, as an axis-aligned world box.</summary>
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
    {
        hitInfo = default(RaycastHit);
        Vector3 d = direction.normalized;
        bool found = false;
        foreach (GameObject go in Engine.objects)
        {
            if (!go.activeInHierarchy) continue;
            foreach (Component c in go.components)
            {
                BoxCollider box = c as BoxCollider;
                if (box == null || !box.enabled) continue;
                // The object's position only offsets the box's center, and size is used as is with
                // no scale from the transform, unlike Unity, where a box collider grows with the
                // object's scale.
                Vector3 center = go.transform.position + box.center;
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                for (int i = 0; i < 3; i++)
                {
                    float o = At(origin, i), dir = At(d, i), lo = At(center, i) - At(box.size, i) / 2, hi = lo + At(box.size, i);
                    if (Math.Abs(dir) < 1e-7f)
                    {
                        if (o < lo || o > hi) far = float.NegativeInfinity;
                        continue;
                    }
                    float t1 = (lo - o) / dir, t2 = (hi - o) / dir;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near > far || near < 0 || near > maxDistance || (found && near >= hitInfo.distance)) continue;
                found = true;
                hitInfo = new RaycastHit { point = origin + d * near, distance = near, collider = box };
            }
        }
        return found;
    }

    static float At(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;
}

public class Animator : Behaviour
{
    Dictionary<string, int> ints = new();

    public void SetInteger(string name, int value) { ints[name] = value; }

    public int GetInteger(string name) => ints.TryGetValue(name, out int v) ? v : 0;
}
