/*
 * Labels the button once on start; clicking requests a rewarded video and logs whether it
 * succeeded.
 */
using UnityEngine;
using UnityEngine.UI;
using AppAdvisory.Ads;

public class ButtonShowRewardedVideo : ButtonBase {

	void Start () {
		SetText ("Show Rewarded Video");
	}

	public override void OnClicked ()
	{
		AdsManager.instance.ShowRewardedVideo (success => {
			
            print("rewarded video success ? ===> " + success);

        });
	}
}
