// Stand-in for the ad network's rewarded video (not the ad network): no video is ever loaded here
// unless a test's own call loads one.
using UnityEngine;

public class AdMobVideoRewardScript : MonoBehaviour
{
    public interface IAdMobVideoRewardListener
    {
        void OnAdReceiveReward();
        void OnAdCloseReward();
        void onErrorReward(string err);
    }

    bool videoLoaded;

    public IAdMobVideoRewardListener Listener { get; set; }

    /// <summary>
    /// Only a test calls this.
    /// </summary>
    public void LoadVideo()
    {
        videoLoaded = true;
    }

    public bool isVideoLoaded()
    {
        return videoLoaded;
    }

    /// <summary>
    /// Plays the loaded video to its end, which uses it up: the reward, then the close.
    /// </summary>
    public void ShowAd()
    {
        videoLoaded = false;
        Listener.OnAdReceiveReward();
        Listener.OnAdCloseReward();
    }
}
