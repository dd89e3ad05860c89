// Stand-in for Unity's Android bridge and for the game's Android activity that shows the ads.
// The activity prints the ad it shows; a rewarded ad answers through UnitySendMessage, to
// PlatformControl.AndroidCallUnity, that the reward was earned; an interstitial gets no answer.
namespace UnityEngine;

public class AndroidJavaObject
{
    // The activity's UnityCallAndroid(msgType, adType).
    public void Call(string methodName, params object[] args)
    {
        Engine.Print("ad " + args[1] + " for " + args[0]);
        if ((string)args[1] == "REWARD")
            GameObject.Find("PlatformControl").SendMessage("AndroidCallUnity", args[0] + ",1");
    }
}

public class AndroidJavaClass : AndroidJavaObject
{
    public AndroidJavaClass(string className) { }
    public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new() => new T();
}
