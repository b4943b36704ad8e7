/*
 * Defines a set of analytics calls whose shared instance is created lazily as a FlurryAnalytics,
 * which passes each call to the FlurryAndroid plugin. AnalyticsManager is a scene component that
 * publishes itself as a static instance in Awake and forwards its LogEvent and EndTimedEvent calls
 * to that shared instance. It starts a session each time the app regains focus and calls
 * EndSession when focus is lost. Begin starts a store-page request coroutine and then resets the
 * report tracker.
 */
namespace Gameplay {
  using UnityEngine;
  using System.Collections;
  using System.Collections.Generic;

  public abstract class AnalyticsBase
  {
    public abstract void StartSession();

    public abstract void EndSession();

    public abstract void LogEvent(string eventName);

    public abstract void LogEvent(string eventName, bool timed);

    public abstract void EndTimedEvent(string eventName);

    public abstract void LogEvent(string eventName, string paramName, string paramValue);

    public abstract void LogEvent(string eventName, Dictionary<string, string> parameters);

    public abstract void LogEvent(string eventName, Dictionary<string, string> parameters, bool timed);

    private static AnalyticsBase instance = null;

    /// <summary>
    /// The first read creates a FlurryAnalytics, and later reads return that same object, so every
    /// caller shares one backend.
    /// </summary>
    public static AnalyticsBase Instance {
      get {

        if (instance == null)
          instance = new FlurryAnalytics();

        return instance;
      }
    }
  }

  public sealed class FlurryAnalytics : AnalyticsBase {
    public FlurryAnalytics() {
    }

    public override void StartSession() {
      // 1800000 ms is 30 minutes, the window passed to the plugin before it opens a new session.
      FlurryAndroid.setContinueSessionMillis((long)1800000);
      FlurryAndroid.onStartSession("YOUR_FLURRY_API_KEY", true, false, false);
    }

    public override void EndSession() {
    }

    public override void LogEvent(string eventName) {
      FlurryAndroid.logEvent(eventName);
    }

    public override void LogEvent(string eventName, bool timed) {
      FlurryAndroid.logEvent(eventName, timed);
    }

    public override void EndTimedEvent(string eventName) {
      FlurryAndroid.endTimedEvent(eventName);
    }

    /// <summary>
    /// Wraps the single name/value pair in a new one-entry dictionary so it can use the dictionary
    /// overload; a null paramName makes Dictionary.Add throw ArgumentNullException.
    /// </summary>
    public override void LogEvent(string eventName, string paramName, string paramValue) {
      Dictionary<string, string> parameters = new Dictionary<string, string>();
      parameters.Add(paramName, paramValue);
      FlurryAndroid.logEvent(eventName, parameters);
    }

    public override void LogEvent(string eventName, Dictionary<string, string> parameters) {
      FlurryAndroid.logEvent(eventName, parameters);
    }

    public override void LogEvent(string eventName, Dictionary<string, string> parameters, bool timed) {
      FlurryAndroid.logEvent(eventName, parameters, timed);
    }
  }
}

namespace Gameplay {
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using UnityEngine;

  public sealed class AnalyticsManager : MonoBehaviour {
    /// <summary>
    /// Null until Awake runs, so Tracker and StartTracking must not be used before then.
    /// </summary>
    private ReportHolder tracker = null;
    private WWW configRequest = null;

    public AnalyticsManager() {
    }

    /// <summary>
    /// Set by Awake, so it is null before any AnalyticsManager wakes, and a second component's
    /// Awake replaces the first.
    /// </summary>
    private static AnalyticsManager instance = null;

    public static AnalyticsManager Instance {
      get {
        return instance;
      }
    }

    public ReportHolder Tracker {
      get {
        return tracker;
      }
    }

    private void Awake() {
      instance = this;
      tracker = new ReportHolder();
    }

    private void Start() {
    }

    private void OnDestroy() {
    }

    /// <summary>
    /// Runs on every focus change, so StartSession can be called many times in one run of the app.
    /// </summary>
    private void OnApplicationFocus(bool focus) {
      if (focus)
        AnalyticsBase.Instance.StartSession();
      else
        AnalyticsBase.Instance.EndSession();
    }

    public void LogEvent(string eventName) {
      AnalyticsBase.Instance.LogEvent(eventName);
    }

    public void LogEvent(string eventName, bool timed) {
      AnalyticsBase.Instance.LogEvent(eventName, timed);
    }

    public void EndTimedEvent(string eventName) {
      AnalyticsBase.Instance.EndTimedEvent(eventName);
    }

    public void LogEvent(string eventName, string paramName, string paramValue) {
      AnalyticsBase.Instance.LogEvent(eventName, paramName, paramValue);
    }

    public void LogEvent(string eventName, Dictionary<string, string> parameters) {
      AnalyticsBase.Instance.LogEvent(eventName, parameters);
    }

    public void LogEvent(string eventName, Dictionary<string, string> parameters, bool timed) {
      AnalyticsBase.Instance.LogEvent(eventName, parameters, timed);
    }

    public void StartConfigDownload() {
      StartCoroutine(DownloadConfig());
    }

    public void StartTracking() {
      tracker.Reset();
    }

    /// <summary>
    /// StartCoroutine runs DownloadConfig synchronously up to its first yield, so the request URL
    /// reads tracker.Data before tracker.Reset runs.
    /// </summary>
    public void Begin() {
      StartConfigDownload();
      StartTracking();
    }

    /// <summary>
    /// On any platform other than Android the coroutine ends at once and configRequest is left
    /// unchanged.
    /// </summary>
    private IEnumerator DownloadConfig() {
      if (Application.platform != RuntimePlatform.Android)
        yield break;

      configRequest = new WWW(String.Format("https://play.google.com/store/apps/details?id={0}&hl={1}", GameConfig.ApiKey, tracker.Data.GetLanguageCode()));
      // Yielding the WWW suspends the coroutine until the request finishes, and the finished
      // request stays in configRequest.
      yield return configRequest;
    }
  }
}
