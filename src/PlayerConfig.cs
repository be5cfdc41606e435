/* ------------------------------------
 * PlayerConfig: the five roles owned, the pet in use
 * ------------------------------------
 */
public class PlayerConfig
{
	public static bool[] bPlayerOwned = new bool[5];
	public static int iCurUsedPet;
}
