/*
 * Bridges game events and exit requests to the Android side. On Android, branelorNofityEvent shows
 * the title and message as one toast joined by a newline. On other platforms it only prints every
 * argument, so imagNm and duration are logged but never displayed. The other methods fetch the
 * current Unity activity through JNI and call a Java method on it by name. They therefore need an
 * Android build whose activity defines openCustomApp, quitApplication and confirmQuitApplication.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class BRANELOREventNotifierBinding : MonoBehaviour
{

    [DllImport("__Internal")]
    private static extern void _openCustomScheme(string schemeURL, string storeURL);


    public static void branelorNofityEvent(string title, string message, string imagNm, float duration)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
           
            print("toastShow:" + title + "/" + message);
            AndroidToast.ShowToastNotification(title + "\n" + message, 1);
        }
        else
        {
            print("********** EVENT NOTIFICATION \t*******");
            print("title : " + title);
            print("message : " + message);
            print("icon :" + imagNm);
            print("duration : " + duration);
        }
    }
    public static void openCustomScheme(string schemeURL, string storeURL)
    {
        print("open:" + schemeURL+","+storeURL);
        // AndroidJavaClass only works in an Android player, so this path cannot run in the editor
        // or on other platforms.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("openCustomApp", schemeURL,storeURL);
    }


    /// <summary>
    /// 게임종료
    /// </summary>
    public static void  quitApplicationNative()
    {
        print("quit Application");
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("quitApplication");
    }

    /// <summary>
    /// 게임종료를 원하는지 확인하는 API
    /// 확인대화상자가 표시됨.
    /// </summary>
    public static void confirmExitNative()
    {
        print("confirmExitNative");
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("confirmQuitApplication");
    }
}
