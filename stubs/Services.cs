// A plain stand-in for Unity's scene manager (UnityEngine.SceneManagement) and for the ad and
// analytics services (UnityEngine.Advertisements, UnityEngine.Analytics), which are not rebuilt:
// scenes come from the builders the host registers with Player.Scene; an ad is ready once the
// service is initialised and a shown ad finishes on the next frame. Not Unity.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>At the end of the frame the current scene gives way to the one registered under that name.</summary>
        public static void LoadScene(string sceneName)
        {
            Player.sceneToLoad = sceneName;
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            Debug.LogError("Unloading the last loaded scene " + sceneName + " is not supported.");
            return null;
        }

        internal static void Loaded(string name)
        {
            sceneLoaded?.Invoke(new Scene { name = name }, LoadSceneMode.Single);
        }

        internal static void Clear()
        {
            sceneLoaded = null;
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static bool initialized;

        public static void Initialize(string gameId, bool testMode)
        {
            initialized = true;
        }

        public static bool IsReady(string placementId)
        {
            return initialized;
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Console.WriteLine("Ad shown: " + placementId);
            Player.adsShown.Add(placementId);
            Player.nextFrame.Add(() => showOptions?.resultCallback?.Invoke(ShowResult.Finished));
        }

        internal static void Reset()
        {
            initialized = false;
        }
    }
}

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok
    }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName)
        {
            Console.WriteLine("Analytics event: " + customEventName);
            Player.analyticsEvents.Add(customEventName);
            return AnalyticsResult.Ok;
        }
    }
}
