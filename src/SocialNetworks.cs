/*
 * Sends a title and URL, joined by a newline, to an Android Java plugin's share call, and refills
 * both static fields on each call.
 */
using UnityEngine;

public class SocialNetworks
{

    public static AndroidJavaClass pluginClass;

    public static AndroidJavaObject jObject;

    public static void ShareURL(string title, string url)
    {
		pluginClass = new AndroidJavaClass ("com.myplugin.test.ShareClass");
		jObject = pluginClass.CallStatic<AndroidJavaObject> ("instance");
		jObject.Call ("ShareOnClick", (title + "\n" + url));
    }
}
