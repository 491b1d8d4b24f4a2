/*
 * Holds static Java handles; activityObj is the current activity, read from the UnityPlayer class,
 * and gdpr reads its object from it.
 */
using UnityEngine;

public class gdpr_activity : MonoBehaviour {

    public static AndroidJavaClass activityClass = new AndroidJavaClass("com.bellero.unity_gdpr_plugin.gdpr_activiy");

    public static AndroidJavaClass unityActivityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

    public static AndroidJavaObject activityObj = unityActivityClass.GetStatic<AndroidJavaObject>("currentActivity");

    public gdpr_activity(){
    }
}
