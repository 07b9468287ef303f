// Stands in for the Naver GLink (Cafe) SDK's GLinkAndroid: holds the SDK's Java class; nothing is opened.
using UnityEngine;

public class GLinkAndroid
{
    protected AndroidJavaClass glinkClass;

    public GLinkAndroid()
    {
        glinkClass = new AndroidJavaClass("com.naver.glink.android.sdk.Glink");
    }
}
