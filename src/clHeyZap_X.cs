/*---------------------------------------------------------------------------------------
 *
 * 	Class name:		clHeyZap_X
 * 
 *	Description:	Rewarded video checks for the game-over screen
 *
---------------------------------------------------------------------------------------*/
public class clHeyZap_X
{
	/// <summary>
	/// True when a rewarded video is ready to be shown.
	/// </summary>
	public static bool isGiveBonusCandidate()
	{
		return clGameRefs.pAdManager.mIsVideoRewardLoaded();
	}
}
