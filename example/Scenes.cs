// The scenes, as the editor would have saved them: the splash scene holding LogoGUI, and the game
// scene holding the game's managers and panels, each component on an object named after it, with
// the inspector values that the code needs.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
    /// The folder holding Game.csproj and Resources/.
    public static readonly string ProjectDir = FindProjectDir();

    static string FindProjectDir()
    {
        var built = typeof(Scenes).Assembly.GetCustomAttributes<System.Reflection.AssemblyMetadataAttribute>().First(a => a.Key == "ProjectDir").Value;
        foreach (var start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory(), built })
            for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
                if (File.Exists(Path.Combine(d.FullName, "Game.csproj"))) return d.FullName;
        return Directory.GetCurrentDirectory();
    }

    public static void Build(string scene)
    {
        if (scene == "splash") Splash();
        else if (scene == "game") Game();
        else throw new ArgumentException("no scene " + scene);
    }

    public static string PathOf(GameObject g) => g.transform.parent == null ? g.name : PathOf(g.transform.parent.gameObject) + "/" + g.name;

    /// Makes an object named after the component, inactive while its fields are set, as a scene
    /// holds them before Awake; Activate wakes them all in order.
    internal static T Add<T>(string name = null, Action<T> setup = null) where T : Component
    {
        var go = new GameObject(name ?? typeof(T).Name);
        go.SetActive(false);
        var c = go.AddComponent<T>();
        setup?.Invoke(c);
        return c;
    }

    static void Activate()
    {
        foreach (var root in Engine.Roots) root.SetActive(true);
    }

    internal static GameObject[] Children(Component parent, string prefix, int count)
    {
        var list = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            list[i] = new GameObject(prefix + (i + 1));
            list[i].transform.SetParent(parent.transform, false);
        }
        return list;
    }

    /// The game scene's camera, for the parts' inspector values.
    internal static Camera MainCamera;

    // Each part of the game scene, in its own file (Scene<Part>.cs).
    static partial void Core();
    static partial void Run();
    static partial void Tutorial();
    static partial void Panels();
    static partial void Shops();
    static partial void Payment();
    static partial void RankPK();
    static partial void QinZiOptions();

    public static void Splash()
    {
        Add<LogoGUI>(setup: logo =>
        {
            logo.m_Logos = new[] { new Texture("Logo1"), new Texture("Logo2") };
            typeof(LogoGUI).GetField("tipLst", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .SetValue(logo, new System.Collections.Generic.List<Texture> { new Texture("LoadingTip1") });
            logo.m_ShowLoadingBar = true;
        });
        Activate();
    }

    public static void Game()
    {
        MainCamera = Add<Camera>("Main Camera");
        MainCamera.tag = "MainCamera";
        Core();
        Run();
        Tutorial();
        Panels();
        Shops();
        Payment();
        RankPK();
        QinZiOptions();
        Activate();
    }
}
