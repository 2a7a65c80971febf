using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The tests share the engine's one scene, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: each starts on an empty scene, builds its objects as a scene holds them and
/// plays frames of 1/60 s.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Engine.Reset();
    }

    /// <summary>
    /// A new object at (x, y) with the given tag, and a circle collider when radius is above 0.
    /// </summary>
    protected static GameObject Make(string name, float x = 0, float y = 0, string tag = "Untagged", float radius = 0, bool trigger = false)
    {
        GameObject o = new GameObject(name);
        o.transform.position = new Vector3(x, y, 0);
        o.tag = tag;
        if (radius > 0)
        {
            CircleCollider2D col = o.AddComponent<CircleCollider2D>();
            col.radius = radius;
            col.isTrigger = trigger;
        }
        return o;
    }

    protected static void Run(float seconds)
    {
        for (int i = 0; i < System.MathF.Round(seconds * 60); i++)
        {
            Engine.Frame(1f / 60);
        }
    }

    /// <summary>
    /// The live objects of that name, each renamed so that a later call does not find it again.
    /// </summary>
    protected static List<GameObject> Take(string name)
    {
        List<GameObject> found = new List<GameObject>();
        for (GameObject o = GameObject.Find(name); o != null; o = GameObject.Find(name))
        {
            o.name = "taken";
            found.Add(o);
        }
        return found;
    }
}
