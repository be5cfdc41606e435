/* ------------------------------------
 * Stand-in for the TalkingData game analytics SDK: not rebuilt here.
 * Each call writes what it would send to the console.
 * ------------------------------------
 */
using System.Collections.Generic;
using UnityEngine;

public static class TalkingDataGA
{
	public static void OnStart(string appId, string channelId)
	{
		Debug.Log("TalkingDataGA start app:" + appId + ", channel:" + channelId);
	}

	public static void SetAccount(string accountId, string gameVersion)
	{
		Debug.Log("TalkingDataGA account:" + accountId + ", version:" + gameVersion);
	}

	public static void OnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType)
	{
		Debug.Log("TalkingDataGA charge request order:" + orderId + ", iap:" + iapId + ", amount:" + currencyAmount + " " + currencyType
				+ ", virtual:" + virtualCurrencyAmount + ", payment:" + paymentType);
	}

	public static void OnChargeSuccess(string orderId)
	{
		Debug.Log("TalkingDataGA charge success order:" + orderId);
	}

	public static void OnEvent(string actionId, Dictionary<string, object> parameters)
	{
		string text = "TalkingDataGA event " + actionId;
		foreach (KeyValuePair<string, object> parameter in parameters)
		{
			text += " " + parameter.Key + "=" + parameter.Value;
		}
		Debug.Log(text);
	}
}
