/*
 * Lazily loads project settings from a text resource on the control's first property read, then
 * forwards every property to that one instance. ProjectConfigInfo parses key:value; lines,
 * replacing its built-in defaults for recognized keys and ignoring the rest.
 */
using UnityEngine;

public class ProjectConfigInfoControl : IProjectConfigInfo
{
    private IProjectConfigInfo _curProjectConfigInfo;

    private ProjectConfigInfoControl()
    {
    }

    protected IProjectConfigInfo curProjectConfigInfo
    {
        get
        {
            // Built on first access and reused afterwards, so the resource is parsed once per
            // control.
            if (_curProjectConfigInfo == null)
            {
                _curProjectConfigInfo = new ProjectConfigInfo();
            }
            return _curProjectConfigInfo;
        }
    }

    public string CollectVersion
    {
        get { return curProjectConfigInfo.CollectVersion; }
    }

    public bool Is360Channel4Unity4
    {
        get { return curProjectConfigInfo.Is360Channel4Unity4; }
    }

    public bool EnableSSL
    {
        get { return curProjectConfigInfo.EnableSSL; }
    }

    public bool IsAdChannel
    {
        get { return curProjectConfigInfo.IsAdChannel; }
    }
}

public class ProjectConfigInfo : IProjectConfigInfo
{
    private bool is360Channel4Unity4 = false;

    private bool enableSSL = false;

    /// <summary>
    /// Default when no CollectVersion line exists; parsed values get the same underscore prefix.
    /// </summary>
    private string collectVersion = "_1.4";

    /// <summary>
    /// No parsed key sets this, so it stays true.
    /// </summary>
    private bool isAdChannel = true;

    public ProjectConfigInfo()
    {
        init();
    }

    private void init()
    {
        TextAsset textAsset = Resources.Load<TextAsset>("ProjectConfig/ProjectConfigInfo");

        string[] infos = textAsset.text.Split('\n');

        for (int i = 0; i < infos.Length; i++)
        {
            int endIndex = infos[i].LastIndexOf(';');
            if (endIndex < 0) continue;

            // Text before the last ';' must split into exactly a key and a value, e.g.
            // "EnableSSL:true;" gives EnableSSL and true; a trailing '\r' falls after the ';' and
            // is dropped.
            string[] infoz = infos[i].Substring(0, endIndex).Split(':');
            if (infoz.Length != 2) continue;

            if (infoz[0].Equals("Is360"))
            {
                // bool.Parse throws on values other than true or false, ending the load with an
                // exception.
                is360Channel4Unity4 = bool.Parse(infoz[1]);
            }
            else if (infoz[0].Equals("CollectVersion"))
            {
                // E.g. "CollectVersion:1.5;" yields "_1.5".
                collectVersion = "_" + infoz[1];
            }
            else if (infoz[0].Equals("EnableSSL"))
            {
                enableSSL = bool.Parse(infoz[1]);
            }
        }

        Resources.UnloadAsset(textAsset);
    }

    public bool Is360Channel4Unity4
    {
        get { return is360Channel4Unity4; }
    }

    public string CollectVersion
    {
        get { return collectVersion; }
    }

    public bool EnableSSL
    {
        get { return enableSSL; }
    }

    public bool IsAdChannel
    {
        get { return isAdChannel; }
    }
}
