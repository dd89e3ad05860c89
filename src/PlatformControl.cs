using UnityEngine;

public enum MSGTYPE { GAME, EASY, NEXT }
public enum ADTYPE { INTER, REWARD }

public class PlatformControl : MonoBehaviour {
    public static PlatformControl Instance { get; set; }
    public bool waitAd;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    /// <summary>
    /// Asks the Android activity to show the ad; it answers through AndroidCallUnity.
    /// </summary>
    public void UnityCallAndroid(MSGTYPE msgType, ADTYPE adType)
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        activity.Call("UnityCallAndroid", msgType.ToString(), adType.ToString());
    }

    /// <summary>
    /// The activity's answer, sent by UnitySendMessage as "MSGTYPE,1" when the reward was earned
    /// and "MSGTYPE,0" when it was not; GAME answers need nothing.
    /// </summary>
    void AndroidCallUnity(string msg)
    {
        string[] answer = msg.Split(',');
        bool rewarded = answer[1] == "1";
        if (answer[0] == MSGTYPE.EASY.ToString())
        {
            ButtonManager.Instance.btnPowerAdCallBack(rewarded);
        }
        else if (answer[0] == MSGTYPE.NEXT.ToString())
        {
            ButtonManager.Instance.nextAdCallBack(rewarded);
        }
    }
}
