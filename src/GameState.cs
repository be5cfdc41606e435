/* ------------------------------------
 * GameState
 * ------------------------------------
 */
public class GameState
{
	public static int iCurrentCharacter;
	/// <summary>
	/// While this is true, the tests expect LogEndless to post nothing.
	/// </summary>
	public static bool isPKMode;
	public static bool isPkEnabled;
}
