// Stand-in for the AppAdvisory ads package and the ad network behind it, which are not rebuilt: no
// network is reached, and no video is ever watched, so a rewarded video calls back false.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace AppAdvisory.Ads
{
    public class AdsManager
    {
        public static readonly AdsManager instance = new AdsManager();

        public void ShowRewardedVideo(Action<bool> callback) => callback(false);
    }

    /// <summary>A button of the package: SetText writes its Text, and OnClicked is its click.</summary>
    public abstract class ButtonBase : MonoBehaviour
    {
        public void SetText(string text) => GetComponent<Text>().text = text;

        public abstract void OnClicked();
    }
}
