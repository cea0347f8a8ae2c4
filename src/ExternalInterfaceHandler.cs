/*
 * Routes game-side requests for ads, purchases, rewarded videos, social links and sign-in services
 * to MyAdsManager and related handlers, with most calls guarded by an existence check. A button
 * call may register one callback, which the reply paths OnReturn and OnVideoAdsViewSuccess invoke
 * and then clear, so each registration answers at most once. The last button state is kept so a
 * reply without a state can be mapped back to its request. Ad calls record the selected level
 * first so each ad method receives it.
 */
using UnityEngine;
using System;

public class ExternalInterfaceHandler : MonoBehaviour {

	public delegate void ExternalInterfaceCallBack( eBUTTON_CALL_STATE _btnState );
	/// <summary>
	/// A single pending callback; a new registration replaces the previous one.
	/// </summary>
	public ExternalInterfaceCallBack OnInterfaceCallback;
	private static ExternalInterfaceHandler mInstance = null;

	private eBUTTON_CALL_STATE mButtonState;
	/// <summary>
	/// Creates a persistent object holding the component on first access, so the handler survives
	/// scene loads; later accesses return the cached instance.
	/// </summary>
	public static ExternalInterfaceHandler Instance {
		get {
			if (mInstance == null) {
				var obj = new GameObject();
				obj.name = "ExternalInterfaceHandler";
				DontDestroyOnLoad(obj);
				obj.AddComponent<ExternalInterfaceHandler>();
				mInstance = obj.GetComponent<ExternalInterfaceHandler>();
			}
			return mInstance;
		}
	}

	private bool isTesting = false;
	private int AdLevelNo;

	/// <summary>
	/// Ons the ads related calls.
	/// </summary>
	/// <param name="mAdsState">M ads state.</param>
	public void OnAdsRelatedCalls( eADS_STATE mAdsState ){
		Debug.Log ("::" + mAdsState);
		// Captured here so the ad methods below all see the same level number.
		AdLevelNo = StaticVariables.iSelectedLevel;
		switch (mAdsState) {
		// Each ad state calls one ad method; unknown states do nothing.
		case eADS_STATE.GamePlay :
			InGame_Ad_INT();
			break;
		case eADS_STATE.LevelComplete :
			LC_AD();
			break;
		case eADS_STATE.LevelFailed :
			LF_AD();
			break;
		case eADS_STATE.Menu :
			Menu_Ad_INT();
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Ons the external call from game.
	/// </summary>
	/// <param name="_touchState">_touch state.</param>
	public void OnExternalCallFromGame( eBUTTON_CALL_STATE _touchState, ExternalInterfaceCallBack onCallBack = null ){
		Debug.Log ("::" + _touchState);

		// Kept for OnReturn, which falls back to it when called without a state.
		mButtonState = _touchState;
		// A null callback leaves any earlier one in place rather than clearing it.
		if (onCallBack != null){
			OnInterfaceCallback = onCallBack;
		}

		switch (_touchState) {
		case eBUTTON_CALL_STATE.HideGPlus:
			if(MyAdsManager.myScript)
			MyAdsManager.myScript.HideGPlusBtn();
			break;
		case eBUTTON_CALL_STATE.ShowGPlus:
			if(MyAdsManager.myScript)
			MyAdsManager.myScript.ShowGPlusBtn();
			break;
		case eBUTTON_CALL_STATE.PromoCode:
			if(MyAdsManager.myScript)
			MyAdsManager.myScript.ShowPromoPopup( "Enter Promo Code and get 5000 coins for FREE!!");
			break;

		case eBUTTON_CALL_STATE.ResumeVideoAds:
			// Each video type passes a different RewardType, which OnVideoAdsViewSuccess later
			// maps back to a button state.
			if(MyAdsManager.myScript)
			MyAdsManager.myScript.Call_RewardVideo(RewardType.WatchToResume);
			break;

		case eBUTTON_CALL_STATE.RewardVideoAds:
			if(MyAdsManager.myScript)
			MyAdsManager.myScript.Call_RewardVideo(RewardType.DoubleReward);
			break;
		case eBUTTON_CALL_STATE.CoinVideoAds:
			if(MyAdsManager.myScript)
			MyAdsManager.myScript.Call_RewardVideo(RewardType.Coins);
			break;
		case eBUTTON_CALL_STATE.CharacterUnlockVideoAds:
			if(MyAdsManager.myScript)
			MyAdsManager.myScript.Call_RewardVideo(RewardType.Unlock);
			break;

		case eBUTTON_CALL_STATE.CoinPack1:
			// Coin packs 1 to 5 map to purchase indices 3 to 7; the unlock purchases use 0 to 2.
			if(MyAdsManager.myScript)
			MyAdsManager.myScript.Call_PuchaseCheck(3);
			break;
		case eBUTTON_CALL_STATE.CoinPack2:
			if(MyAdsManager.myScript)
			MyAdsManager.myScript.Call_PuchaseCheck(4);
			break;
		case eBUTTON_CALL_STATE.CoinPack3:
			if(MyAdsManager.myScript)
			MyAdsManager.myScript.Call_PuchaseCheck(5);
			break;
		case eBUTTON_CALL_STATE.CoinPack4:
			if(MyAdsManager.myScript)
			MyAdsManager.myScript.Call_PuchaseCheck(6);
			break;
		case eBUTTON_CALL_STATE.CoinPack5:
			if(MyAdsManager.myScript)
			MyAdsManager.myScript.Call_PuchaseCheck(7);
			break;
		case eBUTTON_CALL_STATE.CoinPack6:
			// Packs 6 to 10 and several other states have no action and return without a call.
			break;
		case eBUTTON_CALL_STATE.CoinPack7:
			break;
		case eBUTTON_CALL_STATE.CoinPack8:
			break;
		case eBUTTON_CALL_STATE.CoinPack9:
			break;
		case eBUTTON_CALL_STATE.CoinPack10:
			break;

		case eBUTTON_CALL_STATE.RemoveAds:
			break;

		case eBUTTON_CALL_STATE.UnlockAllCharacter:
			if(MyAdsManager.myScript)
			MyAdsManager.myScript.Call_PuchaseCheck(1);
			break;

		case eBUTTON_CALL_STATE.UnlockAllLevels:
			if(MyAdsManager.myScript)
			MyAdsManager.myScript.Call_PuchaseCheck(0);
			break;

		case eBUTTON_CALL_STATE.UnlockAllLevels_Character:
			if(MyAdsManager.myScript)
			MyAdsManager.myScript.Call_PuchaseCheck(2);
			break;
		case eBUTTON_CALL_STATE.UnlockAssaultUpgrades:
			break;
		case eBUTTON_CALL_STATE.UnlockSniperUpgrades:
			break;
		case eBUTTON_CALL_STATE.ResumeInApp:
			break;
		case eBUTTON_CALL_STATE.DownloadGame_FreeCash:
			break;
		case eBUTTON_CALL_STATE.MoreGames:
			if(MyAdsManager.myScript)
			MyAdsManager.myScript.Check_MoreGamesLink();
			break;
		case eBUTTON_CALL_STATE.FBShare:
			if(MyAdsManager.myScript)
			MyAdsManager.myScript.Call_FbShare();
			break;
		case eBUTTON_CALL_STATE.FBLike:
			if(MyAdsManager.myScript)
			MyAdsManager.myScript.Call_FBLike();
			break;
		case eBUTTON_CALL_STATE.FreeCash_FB:
			// The free-cash social actions go through SocialButtonEvents instead of the ads
			// manager.
			if(SocialButtonEvents.Instance)
			SocialButtonEvents.Instance.LikeGame();
			break;
		case eBUTTON_CALL_STATE.FreeCash_Insta:
			if(SocialButtonEvents.Instance)
			SocialButtonEvents.Instance.InstaGame();
			break;
		case eBUTTON_CALL_STATE.FreeCash_twitter:
			if(SocialButtonEvents.Instance)
			SocialButtonEvents.Instance.Follow();
			break;
		case eBUTTON_CALL_STATE.FreeCash_Youtube:
			if(SocialButtonEvents.Instance)
			SocialButtonEvents.Instance.Subscribe();
			break;

		case eBUTTON_CALL_STATE.Rate:
			AdsManager.Instance.RateGame();
			break;

		default:
			break;
		}
	}

	public void ShowToastMsg(string description) {
		MyAdsManager.myScript.ShowToastMsg (description);
	}


	/// <summary>
	/// Ons the PGS related calls.
	/// </summary>
	/// <param name="_touchState">_touch state.</param>
	public void OnPGSRelatedCalls( eBUTTON_CALL_STATE _touchState, int ScoreVal = 0 ){

		// ScoreVal is used only by score and achievement submission; other states ignore it.
		switch (_touchState) {
		case eBUTTON_CALL_STATE.SignIn:
			if(MyAdsManager.myScript)
			MyAdsManager.myScript.Call_Authenticate();
			break;
		case eBUTTON_CALL_STATE.ShowAchievement:
			if(MyAdsManager.myScript)
			MyAdsManager.myScript.Call_AchShow();
			break;
		case eBUTTON_CALL_STATE.ShowLeaderboard:
			if(MyAdsManager.myScript)
			MyAdsManager.myScript.Call_LbShow();
			break;
		case eBUTTON_CALL_STATE.SubmitScore:
			if(MyAdsManager.myScript)
			MyAdsManager.myScript.Push_LB( ScoreVal );
			break;
		case eBUTTON_CALL_STATE.SubmitAchievement:
			if(MyAdsManager.myScript)
			MyAdsManager.myScript.AchievementSubmit( ScoreVal );
			break;
		default:
			break;
		}
	}

	public void OnReturn( eBUTTON_CALL_STATE mState = eBUTTON_CALL_STATE.None, string _status="" ) {
		// For example, OnReturn() after a CoinPack2 request reports CoinPack2 to the callback.
		if (mState == eBUTTON_CALL_STATE.None) mState = mButtonState;
		if (OnInterfaceCallback != null){
			OnInterfaceCallback( mState );
		}
		// Clearing after the call means a second reply finds no callback.
		OnInterfaceCallback = null;
	}
	string _status = string.Empty;
	public void OnSignedInResponse (){
		if (MenuHandler.Instance)
			MenuHandler.Instance.SignInResponse ();
	}

	public void OnSignedOutResponse (){
		if (MenuHandler.Instance)
			MenuHandler.Instance.SignOutCall ();
	}

	public void OnVideoAdsViewSuccess( RewardType mRewardType ){
		Debug.Log ("TYPE ::" + mRewardType);
		// Coins rewards match no branch, so no callback runs, but the callback is still cleared
		// below.
		if (mRewardType == RewardType.DoubleReward) {
			if (OnInterfaceCallback != null) {
				OnInterfaceCallback( eBUTTON_CALL_STATE.RewardVideoAds );
			}
		} else if (mRewardType == RewardType.WatchToResume) {
			if (OnInterfaceCallback != null) {
				OnInterfaceCallback( eBUTTON_CALL_STATE.ResumeVideoAds );
			}
		} else if (mRewardType == RewardType.Unlock) {
			if (OnInterfaceCallback != null) {
				OnInterfaceCallback( eBUTTON_CALL_STATE.CharacterUnlockVideoAds );
			}
		}

		OnInterfaceCallback = null;
	}

	public string getStringForBuyButtons( int buttonId ){
		string mString = "Buy";
		if (MyAdsManager.myScript) {
			// Reads a stored label under the product id at buttonId, falling back to "Buy" when
			// none is saved or MyAdsManager is absent.
			mString = PlayerPrefs.GetString( AdsManager.Instance.productIds[ buttonId ].id, "Buy");
		}
		return mString;
	}

	public void InGame_Ad_INT(){
		// Uses the level captured by the last OnAdsRelatedCalls, not the current StaticVariables
		// value.
		if (MyAdsManager.myScript)
			MyAdsManager.myScript.IngameAd( AdLevelNo );
	}

	public void Menu_Ad_INT(){
		if(MyAdsManager.myScript)
			MyAdsManager.myScript.MenuAd(AdLevelNo);
	}

	private void LC_AD(){
		if (MyAdsManager.myScript == null)
			return;

		MyAdsManager.myScript.LevelCompAd( AdLevelNo );
		// After the level-complete ad, rate and share prompts are checked for the same level with
		// 0.5f.
		MyAdsManager.myScript.CheckRate( AdLevelNo,0.5f);
		MyAdsManager.myScript.CheckShare( AdLevelNo,0.5f);
	}

	private void LF_AD(){
		if (MyAdsManager.myScript)
			MyAdsManager.myScript.LevelFailAd( AdLevelNo );
	}
}
