// Stand-in for the Unity engine (UnityEngine): value holders (Camera, Animator, Animation, audio, textures, materials, renderers, TextMesh, Gizmos, RenderSettings, NavMeshAgent) and attributes.
using System;

namespace UnityEngine;

public class Camera : Behaviour
{
    public Rect pixelRect = new Rect(0, 0, Screen.width, Screen.height);
}

// Nothing is animated.
public class Animator : Behaviour
{
    public void SetTrigger(string name) { }
}

public class Animation : Behaviour
{
    public bool Play(string animation) { return true; }
}

public class AnimationClip : Object
{
}

public class AudioClip : Object
{
}

// isPlaying is true after Play.
public class AudioSource : Behaviour
{
    public float volume = 1f;
    public AudioClip clip;
    public bool playOnAwake;
    public bool isPlaying { get; private set; }
    public void Play() { isPlaying = true; }
}

public class Texture : Object
{
}

public class Texture2D : Texture
{
    public Texture2D() { }
    public Texture2D(int width, int height) { }
}

public class Material : Object
{
    public Color color = Color.white;
}

public class Renderer : Component
{
    public Material[] materials = new Material[1];
    public Material material { get { return materials.Length > 0 ? materials[0] : null; } set { if (materials.Length == 0) materials = new Material[1]; materials[0] = value; } }
}

public class MeshRenderer : Renderer { }

public class TextMesh : Component
{
    public string text = "";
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
    public Type m_Type0;
    public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
}

public sealed class HideInInspector : Attribute { }
public sealed class SerializeField : Attribute { }
public sealed class ExecuteInEditMode : Attribute { }
public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
