using System.Collections.Generic;

/*---------------------------------------------------------------------------------------
 *
 * 	Class name:		clMissionSystem
 * 
 *	Description:	Counts the mission events the game reports
 *
---------------------------------------------------------------------------------------*/
public class clMissionSystem
{
	/// <summary>
	/// Event id to the count reported so far (e.g. 7 gift taken, 11 random unlock).
	/// </summary>
	public static Dictionary<int, int> pEventCount = new Dictionary<int, int>();

	public static void NotifyMissionEvent(int aEvent, int aCount)
	{
		int lCount;
		pEventCount.TryGetValue(aEvent, out lCount);
		pEventCount[aEvent] = lCount + aCount;
	}
}
