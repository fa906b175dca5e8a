/*
 * On Start, prints the build and server configuration flags to the Unity console, followed by the
 * login server address.
 */
using System;
using UnityEngine;

public class BRANELOR_ProjectConfDebug : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        printBuildInfo();
    }

    void printBuildInfo()
    {
        print("DEV_SERVER_MODE:" + AppConfig.DEV_SERVER_MODE);
        print("LIVE MODE STAGE:" + AppConfig.STAGE_SERVER_MODE);
        print("is Live Mode:" + BRANELORServerUtil.isLiveMode());
        print("isSandBox:" + AppConfig.isSandBox);
        print("use expansion:" + AppConfig.useExpansion);
        print("override maintenance:"+AppConfig.overrideMaintenance);
        // Two host-name fragments are removed from the login server string before it is printed.
        // This needs BRANELORServerUtil.instance to exist by the time Start runs.
        print("connect server:"+BRANELORServerUtil.instance._login_server.Replace("studio-server.example",string.Empty).Replace("dynalias.com",string.Empty));
    }

}
