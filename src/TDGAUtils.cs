using UnityEngine;

/* ------------------------------------
 * TDGAUtils: the game's helper over the TalkingData game analytics SDK
 * ------------------------------------
 */
public class TDGAUtils
{
	// The SDK's app id: not known here, left empty.
	public static string appId = string.Empty;

	private static TDGAUtils tdgaUtils = new TDGAUtils();

	public static TDGAUtils GetInstance()
	{
		return tdgaUtils;
	}

	public void StartTalkingDataGA(string channel)
	{
		TalkingDataGA.OnStart(appId, channel);
	}

	public void SetAccount(string uuid, string version)
	{
		TalkingDataGA.SetAccount(uuid, version);
	}

	public void OnChargeRequest(string orderId, string iapId, float amount, string currencyType, float virtualAmount, string paymentType)
	{
		TalkingDataGA.OnChargeRequest(orderId, iapId, amount, currencyType, virtualAmount, paymentType);
	}

	public void OnChargeSuccess(string orderId)
	{
		TalkingDataGA.OnChargeSuccess(orderId);
	}
}
