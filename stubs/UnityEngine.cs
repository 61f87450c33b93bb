// Stand-in for the Unity engine; a bundle is a zip archive of its text assets.
using System.Collections;
using System.IO.Compression;

namespace UnityEngine;

public class Object
{
}

public class TextAsset(string text) : Object
{
    public string text = text;
}

public class AssetBundle : Object
{
    Dictionary<string, string> assets;

    public static AssetBundle LoadFromStream(Stream stream) =>
        new() { assets = new ZipArchive(stream).Entries.ToDictionary(e => e.FullName, e => new StreamReader(e.Open()).ReadToEnd()) };

    public Object LoadAsset(string name) => assets.TryGetValue(name, out var text) ? new TextAsset(text) : null;
}

public class MonoBehaviour : Object
{
    static readonly List<IEnumerator> running = new();

    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext()) running.Add(routine);
    }

    // The host calls it once a frame.
    public static void RunFrame()
    {
        foreach (var routine in running.ToArray())
            if (!routine.MoveNext()) running.Remove(routine);
    }
}
