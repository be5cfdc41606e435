using System.Collections.Generic;

/* ------------------------------------
 * GameData: the player's numbers, the gift pack switches and the redeemed gift codes
 * ------------------------------------
 */
public class GameData
{
	public static int LolipopNum;		// coins
	public static int GoldEggNum;		// gems
	public static int EnergyNum;		// tickets
	public static int iCurrentMaxGuanka;
	public static int historyScore;

	public static float RMBPayed;
	public static float iRMBPayedPerGame;

	public static int xuepingUsePerGame;
	public static int clearUsePerGame;
	public static int rebornPurchasePerGame;
	public static int powerPackPurchasePerGame;

	// Gift pack switches as the log server sent them
	public static string[] libaoSetting = new string[0];

	private static List<string> gameCodes = new List<string>();

	public static void SetLibaoSetting(string switch_info)
	{
		libaoSetting = switch_info.Split(new char[]{'|'});
	}

	public static void SaveGameCode(string code)
	{
		gameCodes.Add(code);
	}

	public static bool IsGameCodeUsed(string code)
	{
		return gameCodes.Contains(code);
	}
}
