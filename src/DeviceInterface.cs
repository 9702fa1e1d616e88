using UnityEngine;
using System;
using System.Runtime.InteropServices;

public class DeviceInterface
{
    [DllImport("__Internal")]
    private static extern void _CallURL(string url);

    [DllImport("__Internal")]
    private static extern bool _GetInternetConnect();

    [DllImport("__Internal")]
    private static extern bool _IsConfigEnable();

    [DllImport("__Internal")]
    private static extern void _Pay(int type);

    [DllImport("__Internal")]
    private static extern void _UploadPoint(long score);

    [DllImport("__Internal")]
    private static extern void _ShowRank(int type);

    [DllImport("__Internal")]
    private static extern void _ShowAD(int type);

    [DllImport("__Internal")]
    private static extern void _ShowOffer(int type);

    [DllImport("__Internal")]
    private static extern void _GetOfferPoint();

    [DllImport("__Internal")]
    private static extern void _UseOfferPoint(int point1, int point2, int point3);

    [DllImport("__Internal")]
    private static extern void _ExitSDK();

    [DllImport("__Internal")]
    private static extern void _LogEvent(string info);

    [DllImport("__Internal")]
    private static extern void _Share(string dir, string info);

    private bool isEnable = true;

    /// <summary>
    /// Open internet explorer to view the web page with url.
    /// </summary>
    /// <param name="url">URL.</param>
    public static void CallURL(string url)
    {
        #if UNITY_IPHONE
        _CallURL(url);
        #endif

        #if UNITY_ANDROID
        //创建Android的类UnityPlayer
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        //找到currentActivity这一静态变量
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        //调用currentActivity的callURL()这一方法
        jo.Call("callURL", url);
        #endif
    }

    /// <summary>
    /// Return System's Current SDDir
    /// </summary>
    public static string GetSDDir()
    {
        string str = null;

        #if UNITY_ANDROID
        //创建Android的类UnityPlayer
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        //找到currentActivity这一静态变量
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        //调用currentActivity的getSDcardDir()这一方法
        str = jo.Call<String>("getSDcardDir");
        #endif

        return str;
    }

    /// <summary>
    /// Whether opening the internet connect and bouding with wifi.
    /// </summary>
    public static bool GetInternetConnect()
    {
        Logger.i("61", "DeviceInterface", "GetInternetConnect()");
        bool result = true;
        #if UNITY_IPHONE
        result = _GetInternetConnect();
        #endif

        #if UNITY_ANDROID
        //创建Android的类UnityPlayer
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        //找到currentActivity这一静态变量
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        //调用currentActivity的isConnectInternet()这一方法
        result = jo.Call<bool>("isConnectInternet");
        #endif
        return result;
    }

    public static bool IsConfigEnable()
    {
        bool result = false;
        #if UNITY_IPHONE
        result = _IsConfigEnable();
        #endif

        #if UNITY_ANDROID
        //创建Android的类UnityPlayer
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        //找到currentActivity这一静态变量
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        //调用currentActivity的isConfigEnable()这一方法
        result = jo.Call<bool>("isConfigEnable");
        #endif
        return result;
    }

    /// <summary>
    /// Pay for the specified type. including coins, daimonds.
    /// </summary>
    /// <param name="type">Type.</param>
    public static void Pay(int type)
    {
        #if UNITY_IPHONE
        _Pay(type);
        #endif

        #if UNITY_ANDROID
        //创建Android的类UnityPlayer
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        //找到currentActivity这一静态变量
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        //调用currentActivity的pay(int)这一方法
        jo.Call("pay", type);
        #endif

    }

    /// <summary>
    ///  Shows the ad.
    /// </summary>
    public static void ShowAD(int type)
    {
        if(!GetInternetConnect())
        {
            return;
        }

        if(!IsConfigEnable())
        {
            return;
        }

        #if UNITY_IPHONE
        _ShowAD(type);
        #endif

        #if UNITY_ANDROID
        //创建Android的类UnityPlayer
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        //找到currentActivity这一静态变量
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        //调用currentActivity的showAD()这一方法
        jo.Call("showAD", type);
        #endif
    }

    /// <summary>
    /// Shows the limite offer page.
    /// </summary>
    public static void ShowOffer(int type)
    {
        #if UNITY_IPHONE
        _ShowOffer(type);
        #endif

        #if UNITY_ANDROID
        //创建Android的类UnityPlayer
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        //找到currentActivity这一静态变量
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        //调用currentActivity的showOffer()这一方法
        jo.Call("showOffer", type);
        #endif
    }

    /// <summary>
    /// Gets the offer point.
    /// </summary>
    public static void GetOfferPoint()
    {
        #if UNITY_IPHONE
        _GetOfferPoint();
        #endif

        #if UNITY_ANDROID
        //创建Android的类UnityPlayer
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        //找到currentActivity这一静态变量
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        //调用currentActivity的getOfferPoint()这一方法
        jo.Call("getOfferPoint");
        #endif
    }

    /// <summary>
    /// Uses the offer point.
    /// </summary>
    public static void UseOfferPoint(int point1, int point2, int point3)
    {
        #if UNITY_IPHONE
        _UseOfferPoint(point1, point2, point3);
        #endif

        #if UNITY_ANDROID
        //创建Android的类UnityPlayer
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        //找到currentActivity这一静态变量
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        //调用currentActivity的useOfferPoint()这一方法
        jo.Call("useOfferPoint", point1, point2, point3);
        #endif
    }

    /// <summary>
    /// Upload the specified score.
    /// </summary>
    /// <param name="score">Score.</param>
    public static void UploadPoint(long score, int type)
    {
        #if UNITY_IPHONE
        _UploadPoint(score);
        #endif

        #if UNITY_ANDROID
        //创建Android的类UnityPlayer
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        //找到currentActivity这一静态变量
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        //调用currentActivity的uploadPoint()这一方法
        jo.Call("uploadPoint", score, type);
        #endif
    }

    /// <summary>
    /// Shows the rank.
    /// </summary>
    public static void ShowRank(int type)
    {
        #if UNITY_IPHONE
        _ShowRank(type);
        #endif

        #if UNITY_ANDROID
        //创建Android的类UnityPlayer
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        //找到currentActivity这一静态变量
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        //调用currentActivity的showRank()这一方法
        jo.Call("showRank", type);
        #endif

    }

    /// <summary>
    /// Exit SDK to system.
    /// </summary>
    public static void ExitSDK()
    {
        #if UNITY_IPHONE
        _ExitSDK();
        #endif

        #if UNITY_ANDROID
        //创建Android的类UnityPlayer
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        //找到currentActivity这一静态变量
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        //调用currentActivity的exitSDK()这一方法
        jo.Call("exitSDK");
        #endif
    }

    /// <summary>
    /// Logs an event to system.
    /// </summary>
    public static void LogEvent(int type)
    {
        #region ActionGame
        if(type == 11)
        {
            LogEvent2("Start Game Menu");
        }
        else if(type == 12)
        {
            LogEvent2("Show Rank Menu");
        }
        else if(type == 13)
        {
            LogEvent2("More Games Menu");
        }
        else if(type == 14)
        {
            LogEvent2("Bai Bao Menu");
        }
        else if(type == 21)
        {
            LogEvent2("Show World Rank");
        }
        else if(type == 31)
        {
            LogEvent2("Break Game");
        }
        else if(type == 41)
        {
            LogEvent2("Share Score");
        }
        else if(type == 51)
        {
            LogEvent2("Go To BaiBaoXiang");
        }
        #endregion
    }

    private static void LogEvent2(string info)
    {
        #if UNITY_IPHONE
        _LogEvent(info);
        #endif

        #if UNITY_ANDROID
        //创建Android的类UnityPlayer
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        //找到currentActivity这一静态变量
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        //调用currentActivity的logEvent()这一方法
        jo.Call("logEvent", info);
        #endif
    }

    /// <summary>
    /// Share the specified dir and info.
    /// </summary>
    public static void Share(string dir, string info)
    {
        Debug.Log("share dir="+dir);
        Debug.Log("info="+info);
        #if UNITY_IPHONE
        _Share(dir, info);
        #endif

        #if UNITY_ANDROID
        //创建Android的类UnityPlayer
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        //找到currentActivity这一静态变量
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        //调用currentActivity的share()这一方法
        jo.Call("share", dir, info);
        #endif
    }
}
