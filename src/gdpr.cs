/*
 * Wraps an Android Java object reached through gdpr_activity. init calls its gdpr method and
 * get_status reads its status. On other platforms init does nothing and get_status returns 0.
 */
using UnityEngine;

public class gdpr : MonoBehaviour {
    
    /// <summary>
    /// Fetched on each use, on Android only, through gdpr_activity's static fields.
    /// </summary>
    private static AndroidJavaObject gdprObj { get { return gdpr_activity.activityObj.Get<AndroidJavaObject>("gdpr_exmplr"); } }

    public TextMesh tx_m;

    public gdpr(){
    }

    public static void init(){
        if (Application.platform == RuntimePlatform.Android){

            gdprObj.Call("gdpr");

        }
 
    }

    public static int get_status(){
        if(Application.platform == RuntimePlatform.Android){
            return gdprObj.Call<int>("get_status");
        }else{
            return 0;
        }
    }

    public void rk(){
        // A status of 0 is shown as unavailable, and the status is fetched twice.
        if (get_status() == 0){
            tx_m.text = "can't get status";
        }else{
            tx_m.text = "status is: "+get_status();
        }
    }

}
