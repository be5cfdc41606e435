/* ------------------------------------
 * GameEventManager: the game's events, for whatever screen subscribed
 * ------------------------------------
 */
public class GameEventManager
{
	public delegate void GameEvent();

	/// <summary>
	/// The tests expect ShowGamecodeGift for an accepted gift code and ShowGamecodeError for a
	/// refused or repeated one.
	/// </summary>
	public static event GameEvent ShowGamecodeError;
	public static event GameEvent ShowGamecodeGift;

	/// <summary>
	/// The null check skips the call when nothing is subscribed, since invoking a null event throws
	/// a NullReferenceException.
	/// </summary>
	public static void TriggerShowGamecodeError()
	{
		if (ShowGamecodeError != null)
		{
			ShowGamecodeError();
		}
	}

	public static void TriggerShowGamecodeGift()
	{
		if (ShowGamecodeGift != null)
		{
			ShowGamecodeGift();
		}
	}
}
