/// <summary>
/// Whether a level is being played; any other state stops finish, checkpoint and chain-break events.
/// </summary>
public enum eGAMESTATE {
	None,
	GamePlay
}

/// <summary>
/// The screen an ad request comes from.
/// </summary>
public enum eADS_STATE {
	GamePlay,
	LevelComplete,
	LevelFailed,
	Menu
}

/// <summary>
/// The buttons that ExternalInterfaceHandler passes on to the ads, purchase, sharing and leaderboard layer.
/// </summary>
public enum eBUTTON_CALL_STATE {
	None,
	HideGPlus, ShowGPlus, PromoCode,
	ResumeVideoAds, RewardVideoAds, CoinVideoAds, CharacterUnlockVideoAds,
	CoinPack1, CoinPack2, CoinPack3, CoinPack4, CoinPack5, CoinPack6, CoinPack7, CoinPack8, CoinPack9, CoinPack10,
	RemoveAds, UnlockAllCharacter, UnlockAllLevels, UnlockAllLevels_Character,
	UnlockAssaultUpgrades, UnlockSniperUpgrades, ResumeInApp, DownloadGame_FreeCash,
	MoreGames, FBShare, FBLike, FreeCash_FB, FreeCash_Insta, FreeCash_twitter, FreeCash_Youtube, Rate,
	SignIn, ShowAchievement, ShowLeaderboard, SubmitScore, SubmitAchievement
}

public enum eEffectSoundSource {
	LevelComplete,
	LevelFail,
	DroneBlast
}
