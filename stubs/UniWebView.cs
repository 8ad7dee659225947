// A plain stand-in for the third-party UniWebView plug-in (2.x API): it shows no web page; it
// remembers and prints the address it was asked to load and show. Not the plug-in.
using System;
using UnityEngine;

public enum UniWebViewTransitionEdge
{
    None
}

public class UniWebView : MonoBehaviour
{
    public bool toolBarShow;
    public string url;
    /// <summary>The address last loaded (host side).</summary>
    public string loadedUrl;

    public void Load()
    {
        loadedUrl = url;
        Console.WriteLine("Web view loads " + url);
    }

    public void Show(bool fade = false, UniWebViewTransitionEdge direction = UniWebViewTransitionEdge.None, float duration = 0.4f, Action finishAction = null)
    {
        Console.WriteLine("Web view shows " + loadedUrl);
        finishAction?.Invoke();
    }
}
