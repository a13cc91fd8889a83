using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The game keeps its state in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh engine and fresh statics, with the log captured.</summary>
public abstract class SceneTest : IDisposable
{
    protected readonly StringWriter log = new StringWriter();
    readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

    protected SceneTest()
    {
        Engine.Reset(typeof(Intro).Assembly);
        Console.SetOut(log);
    }

    public void Dispose()
    {
        if (Directory.Exists(folder)) Directory.Delete(folder, true);
    }

    protected static T Load<T>(string level, params Type[] others) where T : MonoBehaviour
        => (T)Engine.Load(level, others.Prepend(typeof(T)).ToArray())[0];

    protected string Write(string relativePath, string body)
    {
        var path = Path.Combine(folder, relativePath);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, body);
        return path;
    }

    /// <summary>Has the WWW stand-in answer the address with the body.</summary>
    protected void Serve(string url, string body)
    {
        var uri = new Uri(url);
        Write(Path.Combine(uri.Host, uri.AbsolutePath.TrimStart('/')), body);
        WWW.folder = folder;
    }
}
