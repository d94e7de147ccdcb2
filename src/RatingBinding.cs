using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// Bridge to native iOS rating functions linked into the player binary through __Internal.
/// </summary>
public static class RatingBinding
{
    private const string iOSAppID = "YOUR_IOS_APP_ID";

    [DllImport("__Internal")]
    private static extern void _RatingInit(string appID);

    [DllImport("__Internal")]
    private static extern void _RatingShow();

    [DllImport("__Internal")]
    private static extern int _RatingResult();

    //Call this in Start
    public static void Init()
    {
        // Skipped in the macOS editor, where the native symbols are not linked.
        if (Application.platform != RuntimePlatform.OSXEditor)
            _RatingInit(iOSAppID);
    }

    //Call this when you want to show the popup
    public static void Show()
    {
        if (Application.platform != RuntimePlatform.OSXEditor)
            _RatingShow();
    }

    /// <summary>
    /// 0 in the macOS editor, where the native symbols are not linked.
    /// </summary>
    public static int GetResult()
    {
        if (Application.platform != RuntimePlatform.OSXEditor)
            return _RatingResult();
        return 0;
    }
}
