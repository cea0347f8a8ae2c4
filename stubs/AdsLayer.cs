// Stand-in for the ads, purchase, sign-in and sharing layer: each call writes a line; nothing is shown, bought or sent.
using System.Runtime.CompilerServices;
using UnityEngine;

public enum RewardType { WatchToResume, DoubleReward, Coins, Unlock }

/// <summary>
/// Writes one line naming the call and its arguments.
/// </summary>
static class LayerLog {
	public static void Write (object owner, object args = null, [CallerMemberName] string call = "") {
		Debug.Log (owner.GetType ().Name + "." + call + "(" + args + ")");
	}
}

public class MyAdsManager : MonoBehaviour {
	public static MyAdsManager myScript;

	void Awake () { myScript = this; }

	public void HideGPlusBtn () { LayerLog.Write (this); }
	public void ShowGPlusBtn () { LayerLog.Write (this); }
	public void ShowPromoPopup (string message) { LayerLog.Write (this, message); }

	/// <summary>
	/// The video counts as watched at once, and is reported back as the layer does when a video ends.
	/// </summary>
	public void Call_RewardVideo (RewardType type) {
		LayerLog.Write (this, type);
		ExternalInterfaceHandler.Instance.OnVideoAdsViewSuccess (type);
	}

	/// <summary>
	/// Billing stand-in: answers unpaid, so it never reports a purchase back.
	/// </summary>
	public void Call_PuchaseCheck (int productNo) { LayerLog.Write (this, productNo + ": not bought"); }

	public void Check_MoreGamesLink () { LayerLog.Write (this); }
	public void Call_FbShare () { LayerLog.Write (this); }
	public void Call_FBLike () { LayerLog.Write (this); }
	public void ShowToastMsg (string message) { LayerLog.Write (this, message); }

	public void Call_Authenticate () {
		LayerLog.Write (this);
		ExternalInterfaceHandler.Instance.OnSignedInResponse ();
	}

	public void Call_AchShow () { LayerLog.Write (this); }
	public void Call_LbShow () { LayerLog.Write (this); }
	public void Push_LB (int score) { LayerLog.Write (this, score); }
	public void AchievementSubmit (int value) { LayerLog.Write (this, value); }
	public void IngameAd (int levelNo) { LayerLog.Write (this, levelNo); }
	public void MenuAd (int levelNo) { LayerLog.Write (this, levelNo); }
	public void LevelCompAd (int levelNo) { LayerLog.Write (this, levelNo); }
	public void CheckRate (int levelNo, float chance) { LayerLog.Write (this, levelNo + ", " + chance); }
	public void CheckShare (int levelNo, float chance) { LayerLog.Write (this, levelNo + ", " + chance); }
	public void LevelFailAd (int levelNo) { LayerLog.Write (this, levelNo); }
}

public class AdsManager : MonoBehaviour {
	public static AdsManager Instance;

	public class Product {
		public string id;
	}

	public Product[] productIds;

	void Awake () { Instance = this; }

	public void RateGame () { LayerLog.Write (this); }
}

public class SocialButtonEvents : MonoBehaviour {
	public static SocialButtonEvents Instance;

	void Awake () { Instance = this; }

	public void LikeGame () { LayerLog.Write (this); }
	public void InstaGame () { LayerLog.Write (this); }
	public void Follow () { LayerLog.Write (this); }
	public void Subscribe () { LayerLog.Write (this); }
}
