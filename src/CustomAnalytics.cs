using System;
using System.Collections.Generic;
using UnityEngine;

public class CustomAnalytics : MonoBehaviour {

    #region Fields

    public string account_id;
    private string domain = "www.analytics-site.example";

    #endregion

    #region Private constants

    /// <summary>
    /// Endpoint names are appended to this base, e.g. "logpage.php".
    /// </summary>
    private static string url = "http://www.analytics-site.example/GAProxy/";

    #endregion

    #region Unity functions

    /// <summary>
    /// Awake this instance.
    /// </summary>
    void Awake ()
    {
        // Keeps the analytics object alive across scene loads so later scenes can still report.
        DontDestroyOnLoad(this.transform.gameObject);
    }

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start ()
    {
        LogPage(Application.loadedLevelName);
        LogEvent("Scene", "Load", Application.loadedLevelName);
    }
    #endregion

    #region Public functions

    /// <summary>
    /// Returns a stored random id, creating and saving one on first use so the same id is sent
    /// across sessions.
    /// </summary>
    public string getCustomerId()
    {
        string id = "userid";
        if (PlayerPrefs.HasKey(id))
        {
            return PlayerPrefs.GetString(id);
        }
        else
        {
            string customerid = GetUniqueIdentifier();
            PlayerPrefs.SetString(id, customerid);
            PlayerPrefs.Save();
            return customerid;
        }

    }
    /// <summary>
    /// Sets the cookie.
    /// </summary>
    /// <param name='cookie'>
    /// Cookie.
    /// </param>
    public static void setCookie(string cookie)
    {
        PlayerPrefs.SetString("GACookie", cookie);
        PlayerPrefs.Save();
    }
	
    /// <summary>
    /// Gets the cookie.
    /// </summary>
    /// <returns>
    /// The cookie.
    /// </returns>
    public static string getCookie()
    {
        return PlayerPrefs.GetString("GACookie");
    }

    /// <summary>
    /// Gets the unique identifier.
    /// </summary>
    /// <returns>
    /// The unique identifier.
    /// </returns>
    public static string GetUniqueIdentifier ()
    {
        // Range with int bounds excludes the upper bound, so ids fall in 1 to Int32.MaxValue - 1.
        return UnityEngine.Random.Range (1, Int32.MaxValue).ToString ();
    }

    /// <summary>
    /// Logs the page.
    /// </summary>
    /// <param name='page'>
    /// Page.
    /// </param>
    public void LogPage(string page)
    {
        // Every hit carries the stored cookie, and the reply replaces it once the request
        // finishes.
        WWWForm form = new WWWForm();
        form.AddField("v", 1);
        form.AddField("tid", account_id);
        form.AddField("cid", getCustomerId());
        form.AddField("t", "pageview");
        form.AddField("dh", domain);
        form.AddField("dp", page);
        form.AddField("dt", page);
        form.AddField("cookie",getCookie());
        WWW w = new WWW(url + "logpage.php", form);
        StartCoroutine(WaitForRequest(w));
    }

    /// <summary>
    /// Logs the event.
    /// </summary>
    /// <param name='category'>
    /// Category.
    /// </param>
    /// <param name='action'>
    /// Action.
    /// </param>
    /// <param name='label'>
    /// Label.
    /// </param>
    public void LogEvent(string category, string action, string label)
    {
        WWWForm form = new WWWForm();
        form.AddField("v", 1);
        form.AddField("tid", account_id);
        form.AddField("cid", getCustomerId());
        form.AddField("dh", domain);
        form.AddField("t", "event");
        form.AddField("ec", category);
        form.AddField("ea", action);
        form.AddField("el", label);
        form.AddField("cookie",getCookie());
        WWW w = new WWW(url + "logevent.php", form);
        StartCoroutine(WaitForRequest(w));
    }

    /// <summary>
    /// Logs the event.
    /// </summary>
    /// <param name='category'>
    /// Category.
    /// </param>
    /// <param name='action'>
    /// Action.
    /// </param>
    /// <param name='label'>
    /// Label.
    /// </param>
    /// <param name='labelvalue'>
    /// Labelvalue.
    /// </param>
    public void LogEvent(string category, string action, string label, int labelvalue)
    {
        // Forwards to the string overload, so both send the same fields.
        LogEvent(category, action, label, labelvalue.ToString());
    }

    /// <summary>
    /// Logs the event.
    /// </summary>
    /// <param name='category'>
    /// Category.
    /// </param>
    /// <param name='action'>
    /// Action.
    /// </param>
    /// <param name='label'>
    /// Label.
    /// </param>
    /// <param name='labelvalue'>
    /// Labelvalue.
    /// </param>
    public void LogEvent(string category, string action, string label, string labelvalue)
    {
        WWWForm form = new WWWForm();
        form.AddField("v", 1);
        form.AddField("tid", account_id);
        form.AddField("cid", getCustomerId());
        form.AddField("t", "event");
        form.AddField("ec", category);
        form.AddField("ea", action);
        form.AddField("el", label);
        form.AddField("ev", labelvalue);
        form.AddField("cookie",getCookie());
        form.AddField("dh", domain);
        WWW w = new WWW(url + "logevent.php",form);
        StartCoroutine(WaitForRequest(w));
    }

    #endregion

    #region Private functions

    /// <summary>
    /// Waits for request.
    /// </summary>
    /// <returns>
    /// The for request.
    /// </returns>
    /// <param name='www'>
    /// Www.
    /// </param>
    private System.Collections.IEnumerator WaitForRequest(WWW www)
    {
        // Waits until the request completes; a failed request clears the stored cookie and a
        // successful one stores the response body as the new cookie.
        yield return www;
        if (www.error != null)
        {
            setCookie (null);
        }
        else
        {
            setCookie (www.text);
        }
    }

    #endregion

}
