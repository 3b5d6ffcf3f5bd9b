// Stand-in for the Unity engine (UnityEngine): value holders (Camera, Animator, Animation, audio, textures, materials, renderers, TextMesh, Gizmos, RenderSettings, NavMeshAgent) and attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public class Camera : Behaviour
{
    public Rect pixelRect = new Rect(0, 0, Screen.width, Screen.height);
}

// Records what it is told: the last trigger and the parameters.
public class Animator : Behaviour
{
    public string lastTrigger;
    readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

    public void SetTrigger(string name) { lastTrigger = name; }
    public void SetBool(string name, bool value) { parameters[name] = value; }
    public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && (bool)v; }
    public void SetFloat(string name, float value) { parameters[name] = value; }
    public float GetFloat(string name) { object v; return parameters.TryGetValue(name, out v) ? (float)v : 0f; }
}

public class Animation : Behaviour
{
    public string lastPlayed;
    public bool Play(string animation) { lastPlayed = animation; return true; }
}

public class AnimationClip : Object
{
    public float length;
}

public class AudioClip : Object
{
    public float length;
}

// isPlaying is true after Play until Stop.
public class AudioSource : Behaviour
{
    public float volume = 1f;
    public AudioClip clip;
    public bool playOnAwake = true;
    public bool loop;
    public bool isPlaying { get; private set; }
    public void Play() { isPlaying = true; }
    public void Stop() { isPlaying = false; }
}

public class Texture : Object
{
    public int width, height;
}

public class Texture2D : Texture
{
    public Texture2D() { }
    public Texture2D(int width, int height) { this.width = width; this.height = height; }
}

public class Material : Object
{
    public Color color = Color.white;
    public Texture mainTexture;
    public Material() { }
    public Material(Material source) { color = source.color; mainTexture = source.mainTexture; name = source.name; }
}

public class Renderer : Component
{
    public bool enabled { get; set; } = true;
    public Material[] materials = new Material[1];
    public Material material { get { return materials.Length > 0 ? materials[0] : null; } set { if (materials.Length == 0) materials = new Material[1]; materials[0] = value; } }
    public Material sharedMaterial { get { return material; } set { material = value; } }
}

public class MeshRenderer : Renderer { }

public class TextMesh : Component
{
    public string text = "";
    public Color color = Color.white;
}

// Nothing is drawn; each call is written to Host.Drawn.
public static class Gizmos
{
    public static Color color { get; set; } = Color.white;
    public static void DrawLine(Vector3 from, Vector3 to) { Host.Drawn.Add("Line " + color + " " + from + " " + to); }
    public static void DrawWireSphere(Vector3 center, float radius) { Host.Drawn.Add("WireSphere " + color + " " + center + " " + radius); }
}

public static class RenderSettings
{
    public static Material skybox { get; set; }
}

// No navigation: desiredVelocity points straight at the destination at speed, zero once within
// stoppingDistance (at least 0.1), when disabled or with no destination. It does not move the object.
public class NavMeshAgent : Behaviour
{
    public float speed = 3.5f;
    public float stoppingDistance;
    public bool hasPath { get; private set; }
    Vector3 goal;

    public Vector3 destination { get { return goal; } set { SetDestination(value); } }
    public bool SetDestination(Vector3 target) { goal = target; hasPath = true; return true; }

    public Vector3 desiredVelocity
    {
        get
        {
            Vector3 d = goal - transform.position;
            if (!enabled || !hasPath || d.magnitude <= Mathf.Max(stoppingDistance, 0.1f)) return Vector3.zero;
            return d.normalized * speed;
        }
    }
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public sealed class RequireComponent : Attribute
{
    public Type m_Type0, m_Type1, m_Type2;
    public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
    public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; m_Type2 = requiredComponent3; }
}

public sealed class HideInInspector : Attribute { }
public sealed class SerializeField : Attribute { }
public sealed class ExecuteInEditMode : Attribute { }
public sealed class HeaderAttribute : Attribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
public sealed class RangeAttribute : Attribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
