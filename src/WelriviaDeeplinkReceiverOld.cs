/*
 * On start, reads the intent of the current Android activity through Unity's Java bridge, logs its
 * action and data URI, and compares that URI with a fixed reward link.
 */
using UnityEngine;
using System;

public class WelriviaDeeplinkReceiverOld : MonoBehaviour
{
    void Start()
    {   
       
        print ("Intent Test");

        // Each using block disposes its Java reference wrapper when the method leaves, including
        // on the early return below.
        using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject currentActivity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) 
            {
                using (AndroidJavaObject intent = currentActivity.Call<AndroidJavaObject> ("getIntent")) 
                {
                    print ("getIntent");
                    String action = intent.Call<String>("getAction");  
                    print ("getAction");
                    using (AndroidJavaObject data = intent.Call<AndroidJavaObject>("getData")) 
                    {
                        // An intent without a URI ends the method here, before the action value is
                        // logged.
                        if (data == null)
                            return;

                        String uri = data.Call<String>("toString");
                        print ("getData");
                        print (uri + " " + action);

                        // toString gives the whole URI, so this matches only that exact text, with
                        // the same scheme and no query or trailing slash.
                        if (uri == "bpz://reward")
                        {
                        }
                    }
                }
            }
        }
    }

    void onClose()
    {
    }

    void Update()
    {

    }
}
