// Stand-in for the NGUI interface library: the widgets, tweens, grid, scroll view, event delegates
// and the button the scripts use, called members only. Widgets keep their state (text, sprite,
// colour, size); nothing is rendered: the host's `show` prints the state.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

[StandIn]
public class UIWidget : MonoBehaviour
{
    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;
    [SerializeField] protected int mDepth;
    public Color color { get => mColor; set => mColor = value; }
    public int width { get => mWidth; set => mWidth = value; }
    public int height { get => mHeight; set => mHeight = value; }
    public int depth { get => mDepth; set => mDepth = value; }
}

public class UILabel : UIWidget
{
    [SerializeField] string mText = "";
    public string text { get => mText; set => mText = value ?? ""; }
}

public class UISprite : UIWidget
{
    [SerializeField] string mSpriteName = "";
    [SerializeField] UIAtlas mAtlas;
    [SerializeField] float mFillAmount = 1f;
    public string spriteName { get => mSpriteName; set => mSpriteName = value ?? ""; }
    public UIAtlas atlas { get => mAtlas; set => mAtlas = value; }
    public float fillAmount { get => mFillAmount; set => mFillAmount = Mathf.Clamp01(value); }
    /// Sizes the widget to its sprite; the stand-in's sprites are all of the default size.
    public void MakePixelPerfect() { mWidth = 100; mHeight = 100; }
}

[StandIn]
public class UIAtlas : MonoBehaviour { }

[StandIn]
public class UIInput : MonoBehaviour
{
    [SerializeField] string mValue = "";
    /// The text typed in.
    public string value { get => mValue; set => mValue = value ?? ""; }
}

[StandIn]
public class UICamera : MonoBehaviour
{
    public static Camera currentCamera => Camera.main;
}

/// Lays its active children out in rows of maxPerLine (one line if 0), cellWidth by cellHeight apart.
[StandIn]
public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f, cellHeight = 200f;
    public int maxPerLine;
    public bool repositionNow;
    void LateUpdate() { if (repositionNow) { repositionNow = false; Reposition(); } }
    public void Reposition()
    {
        int i = 0;
        foreach (Transform child in transform)
        {
            if (!child.gameObject.activeSelf) continue;
            int col = maxPerLine > 0 ? i % maxPerLine : i, row = maxPerLine > 0 ? i / maxPerLine : 0;
            child.localPosition = new Vector3(cellWidth * col, -cellHeight * row, 0);
            i++;
        }
    }
}

[StandIn]
public class UIScrollBar : MonoBehaviour
{
    [SerializeField] float mValue;
    public float value { get => mValue; set => mValue = Mathf.Clamp01(value); }
}

[StandIn]
public class UIScrollView : MonoBehaviour
{
    public UIScrollBar verticalScrollBar;
    public UIScrollBar horizontalScrollBar;
    public void ResetPosition() { if (verticalScrollBar != null) verticalScrollBar.value = 0; }
}

/// A callback to run: a method of a MonoBehaviour found by name (any access), or a delegate.
public class EventDelegate
{
    public delegate void Callback();
    readonly MonoBehaviour target;
    readonly string methodName;
    readonly Callback callback;

    public EventDelegate(Callback call) { callback = call; }
    public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }
    /// The same call on the copy of its target, as Instantiate points a copied button at the copy.
    internal EventDelegate Remapped(Dictionary<object, object> map) =>
        target != null && map.TryGetValue(target, out var copy) ? new EventDelegate((MonoBehaviour)copy, methodName) : this;

    public bool Execute()
    {
        if (callback != null) { callback(); return true; }
        if (target == null) return false;
        for (var t = target.GetType(); t != null; t = t.BaseType)
        {
            var m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            if (m == null) continue;
            try { m.Invoke(target, null); } catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return true;
        }
        return false;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (var d in list.ToList()) d.Execute();
    }
    public static void Set(List<EventDelegate> list, Callback callback) { list.Clear(); list.Add(new EventDelegate(callback)); }
    public static void Set(List<EventDelegate> list, EventDelegate del) { list.Clear(); list.Add(del); }
    public static EventDelegate Add(List<EventDelegate> list, Callback callback) { var d = new EventDelegate(callback); list.Add(d); return d; }
    public static void Add(List<EventDelegate> list, EventDelegate del) => list.Add(del);
}

/// The button: a tap runs its onClick list; normalSprite is the sprite shown while it is not pressed.
[StandIn]
public class NGUIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    [SerializeField] string mNormalSprite = "";
    public bool isEnabled = true;
    public string normalSprite
    {
        get => mNormalSprite;
        set { mNormalSprite = value; var s = GetComponent<UISprite>(); if (s != null) s.spriteName = value; }
    }
    public void OnClick() { if (isEnabled) EventDelegate.Execute(onClick); }
}

/// Moves its value from `from` to `to` over duration seconds; at the end it runs onFinished.
[StandIn]
public abstract class UITweener : MonoBehaviour
{
    public float duration = 0.3f;
    public float delay;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    float factor;
    int direction = 1;
    bool playing;
    public float tweenFactor { get => factor; set { factor = Mathf.Clamp01(value); Apply(factor); } }
    public int Direction => direction;

    protected abstract void Apply(float f);

    public void PlayForward() => Play(true);
    public void PlayReverse() => Play(false);
    public void Play(bool forward)
    {
        direction = forward ? 1 : -1;
        playing = true;
        enabled = true;
    }
    public void ResetToBeginning() => tweenFactor = direction > 0 ? 0f : 1f;

    void Update()
    {
        if (!playing) return;
        tweenFactor = factor + direction * (duration > 0 ? Time.deltaTime / duration : 1f);
        if (direction > 0 ? factor >= 1f : factor <= 0f)
        {
            playing = false;
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void Apply(float f) => transform.localScale = from + (to - from) * f;
}

public class TweenPosition : UITweener
{
    public Vector3 from = Vector3.zero, to = Vector3.zero;
    protected override void Apply(float f) => transform.localPosition = from + (to - from) * f;
}

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent)
    {
        var go = new GameObject("GameObject");
        go.transform.SetParent(parent.transform, false);
        return go;
    }
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        var go = UnityEngine.Object.Instantiate(prefab);
        go.name = prefab.name;
        go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        return go;
    }
    public static void SetActive(GameObject go, bool state) => go.SetActive(state);
}
