// Stand-in for the Unity engine: what the scripts call, and Engine, the host's part for example/.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";
}

public class Object
{
    public string name;
}

public class GameObject : Object
{
    public string tag;
    public Transform transform;
    internal List<Component> components = [];
    bool active = true;

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public bool CompareTag(string tag) => this.tag == tag;

    /// <summary>
    /// Only deactivation sends a message here, and only OnDisable to this object's own behaviours.
    /// Unity also reaches children and calls OnEnable on activation.
    /// </summary>
    public void SetActive(bool value)
    {
        if (active && !value)
        {
            Engine.Send(this, "OnDisable");
        }
        active = value;
    }

    /// <summary>
    /// Any unmatched tag gives null here, while Unity throws for a tag that is not defined in the
    /// project.
    /// </summary>
    public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public bool CompareTag(string tag) => gameObject.CompareTag(tag);
}

public class Transform : Component
{
    public Vector3 position, eulerAngles;
    public Transform parent;
    public void Rotate(Vector3 eulers) => eulerAngles += eulers;
}

public class MonoBehaviour : Component
{
    public void StartCoroutine(IEnumerator routine) => Engine.Resume(routine);
}

public class WaitForSeconds
{
    internal float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class Collider : Component
{
}

public class Rigidbody : Component
{
    public bool isKinematic;
    internal Vector3 velocity;
    internal HashSet<Collider> touching = [];
    public void AddForce(Vector3 force) => velocity += force * 0.02f;
}

public class AudioClip : Object
{
}

public class AudioSource : Component
{
    public void PlayOneShot(AudioClip clip) => Console.WriteLine($"[sound] {gameObject.name}: {clip.name}");
    public void Stop() => Console.WriteLine($"[sound] {gameObject.name}: stop");
}

public enum KeyCode
{
    Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow
}

public static class Input
{
    public static HashSet<KeyCode> held = [];
    internal static HashSet<KeyCode> heldBefore = [];

    public static bool anyKey => held.Count > 0;
    public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !heldBefore.Contains(key);
    public static float GetAxisRaw(string axisName) => GetAxis(axisName);

    /// <summary>
    /// Returns the raw -1, 0 or 1 like GetAxisRaw, while Unity's GetAxis eases toward that value.
    /// Any name other than Horizontal reads the up and down arrows.
    /// </summary>
    public static float GetAxis(string axisName) => axisName == "Horizontal"
        ? Pressed(KeyCode.RightArrow) - Pressed(KeyCode.LeftArrow)
        : Pressed(KeyCode.UpArrow) - Pressed(KeyCode.DownArrow);

    static float Pressed(KeyCode key) => held.Contains(key) ? 1 : 0;
}

public static class Time
{
    public static float timeScale = 1;
    /// <summary>
    /// Each frame is a fixed 0.02 seconds times timeScale, while Unity measures each frame's real
    /// duration.
    /// </summary>
    public static float deltaTime => 0.02f * timeScale;
}

public static class Application
{
    public static bool isQuitting;
    public static void Quit() => isQuitting = true;
}

public static class PlayerPrefs
{
    public static string path = "progress.txt";

    public static int GetInt(string key) => Load().GetValueOrDefault(key);

    public static void SetInt(string key, int value)
    {
        var prefs = Load();
        prefs[key] = value;
        File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
    }

    static Dictionary<string, int> Load() => File.Exists(path)
        ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
        : [];
}

public static class Engine
{
    public static List<GameObject> objects = [];
    public static List<(string name, Action build)> scenes = [];
    internal static int? sceneToLoad;
    static HashSet<MonoBehaviour> started = [];
    static List<(IEnumerator routine, float due)> routines = [];
    static float clock;

    public static void Frame()
    {
        clock += Time.deltaTime;
        SendAll("Start");
        if (Time.timeScale > 0)
        {
            SendAll("FixedUpdate");
            PhysicsStep();
        }
        SendAll("Update");
        foreach (var due in routines.Where(r => r.due <= clock + 0.001f).ToList())
        {
            routines.Remove(due);
            Resume(due.routine);
        }
        SendAll("LateUpdate");
        Input.heldBefore = [.. Input.held];
        if (sceneToLoad is int index)
        {
            sceneToLoad = null;
            objects.Clear();
            started.Clear();
            routines.Clear();
            SceneManager.active = new Scene { buildIndex = index, name = scenes[index].name };
            scenes[index].build();
        }
    }

    internal static void Resume(IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            routines.Add((routine, clock + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }
    }

    internal static void Send(GameObject target, string message, params object[] args)
    {
        foreach (var behaviour in target.components.OfType<MonoBehaviour>().ToList())
        {
            if (target.activeInHierarchy && (message != "Start" || started.Add(behaviour)))
            {
                behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, args);
            }
        }
    }

    static void SendAll(string message)
    {
        foreach (var target in objects.ToList())
        {
            Send(target, message);
        }
    }

    static void PhysicsStep()
    {
        var colliders = objects.Select(o => o.GetComponent<Collider>()).Where(c => c != null).ToList();
        foreach (var body in objects.Select(o => o.GetComponent<Rigidbody>()).Where(b => b != null && !b.isKinematic && b.gameObject.activeInHierarchy).ToList())
        {
            body.transform.position += body.velocity * 0.02f;
            foreach (var other in colliders.Where(c => c.gameObject != body.gameObject))
            {
                var d = body.transform.position - other.transform.position;
                if (!other.gameObject.activeInHierarchy || d.x * d.x + d.y * d.y + d.z * d.z >= 1)
                {
                    body.touching.Remove(other);
                }
                else if (body.touching.Add(other))
                {
                    Send(other.gameObject, "OnTriggerEnter", body.GetComponent<Collider>());
                    Send(body.gameObject, "OnTriggerEnter", other);
                }
            }
        }
    }
}
