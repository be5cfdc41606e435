/*
 * Sends install, login, order, payment, purchase and play-session events to a remote log endpoint
 * as HTTP form posts, and forwards several of them to an analytics helper. One instance lives
 * across scene loads and publishes itself through a static field. Android code calls its public
 * NativeCall methods with '|'-separated strings, which fill the static device and app fields that
 * later log calls read. Every Log method builds a string dictionary and starts the POST coroutine,
 * which adds the action to the query string. For gift_switch and game_code replies, POST also
 * updates game data or raises game events. Until NativeCallLogin has run, the order, pay, buy,
 * endless and stage logs send empty identity strings.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using AnyPaySDK;

public class LogClientConnect : MonoBehaviour
{	
	/// <summary>
	/// Set in Awake, so GetInstance returns null until this component has awoken; a later
	/// instance's Awake replaces it.
	/// </summary>
	public static LogClientConnect clientConnect;
	public static string ip = "http://203.0.113.10";
	/// <summary>
	/// Built once from ip when the class is initialised, so changing ip afterwards does not change
	/// host.
	/// </summary>
	public static string host = ip + "/ggbond_log/index.php";
	
	/// <summary>
	/// These four are filled only by NativeCallLogin and then read by LogOrder, LogPay, LogBuy,
	/// LogEndless and LogStage.
	/// </summary>
	public static string device_uuid = string.Empty;
	public static string device_name = string.Empty;
	public static string app_channel = string.Empty;
	public static string app_version = string.Empty;
	
	/// <summary>
	/// Read only by GetLibaoConfig, which sends it as the carrier field.
	/// </summary>
	public static string sim_type = string.Empty;

	// Game Code
	private bool bFirstSplash;
	/// <summary>
	/// The most recently submitted code. POST reads it when a game_code reply arrives, so if a
	/// second code is submitted before the first reply, both replies check and save the later code.
	/// </summary>
	private string giftcode;
	
	/* ------------------------------------
	 * Awake
	 * ------------------------------------
	 */
	void Awake()
	{
		// Keeps the object across scene loads, so coroutines already started here keep running and
		// the static fields stay tied to one live instance.
		DontDestroyOnLoad(this.gameObject);
		clientConnect = this;
	}

	
	/* ------------------------------------
	 * GetInstance
	 * ------------------------------------
	 */
	public static LogClientConnect GetInstance()
    {
        return clientConnect;
	}
	
	
	/* ------------------------------------
	 * Splash_Scene复能
	 * ------------------------------------
	 */
	void Start()
	{
	    bFirstSplash = true;    //第一次开机进入闪屏为true

        // Only Android asks the native side for login data. bFirstSplash is set just before this,
        // so the first NativeCallLogin after Start sees it as true.
        if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					// Calls a Java method on the current Unity activity; that method must exist on
					// the activity class.
					jo.Call("UnityCallLogin");
				}
			}
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// for iOS
		}
	}
	
	
	/* ------------------------------------
	 * NativeCallLogin
	 * ------------------------------------
	 */
	public void NativeCallLogin(string param)
	{
		if (param != null)
		{
	        // Input is used only when it splits into exactly five fields. For example, 'a|b|c|d',
	        // or a value that contains an extra '|', is ignored and nothing is logged.
	        string[] param_str = param.Split(new char[]{'|'});
			
	        //*******parame sequence, [uuid]|[channel]|[device_name]|[app_version]|[sim_type]
	        if (param_str != null && param_str.Length == 5)
	        {
	            device_uuid = param_str[0];
	            app_channel = param_str[1];
	            device_name = param_str[2];
	            app_version = param_str[3];
	            sim_type = param_str[4];
				
				Debug.Log("sim_type" + sim_type);
				
	            //连接管理端数据
	            if (bFirstSplash)
	            {
	                // The first call after Start counts as a new install (log_download). Every
	                // later call counts as a returning login, which also sends game progress and
	                // asks for gift settings.
	                LogDownload(device_uuid, app_channel, device_name, app_version);
	                bFirstSplash = false;
	                
	                // Both branches start analytics with the channel and set the account from uuid
	                // and version.
	                TDGAUtils.GetInstance().StartTalkingDataGA(app_channel);
	                TDGAUtils.GetInstance().SetAccount(device_uuid, app_version);
	            }
	            else
	            {
	                LogLogin(device_uuid, app_channel, device_name, app_version);
	                
	                TDGAUtils.GetInstance().StartTalkingDataGA(app_channel);
	                TDGAUtils.GetInstance().SetAccount(device_uuid, app_version);
					// Gift settings are requested only on non-first calls, so the first splash
					// after Start does not fetch them.
					GetLibaoConfig();
	            }
	        }
		}
	}
	
	/* ------------------------------------
	 * NativeCallPaying
	 * ------------------------------------
	 */
	public void NativeCallPaying(string param)
	{
		if (param != null)
		{
	        string[] param_str = param.Split(new char[]{'|'});
			// Expects at least four fields in the order name|value|pointId|type. With fewer
			// fields, the indexing throws before any value is parsed.
			string order_name = param_str[0];
			string pointId = param_str[2];
			string type = param_str[3];
			float order_value;
	        // If the value is not a number, the whole order is skipped, including the analytics
	        // charge request.
	        if (float.TryParse(param_str[1], out order_value))
	        {
				LogOrder(order_name, order_value, pointId, type);
	        }
		}
	}
	
	/* ------------------------------------
	 * NativeCallPaied
	 * ------------------------------------
	 */
	public void NativeCallPaied(string param)
	{
		if (param != null)
		{
	        string[] param_str = param.Split(new char[]{'|'});  //通过作,把数据分割成一段一段的
	        string order_name = param_str[0];   //费用是payID
			float order_value;
	        // Expects at least name|value. If the value cannot be parsed, neither the server log
	        // nor the local paid totals are updated.
	        if (float.TryParse(param_str[1], out order_value))
	        {
				LogPay(order_name, order_value);
	        }
		}
	}
	
	
	
	#region Methods
    /// <summary>
    /// //新用户
    /// </summary>
    /// <param name="uuid"></param>
    /// <param name="channel"></param>
    /// <param name="device"></param>
    /// <param name="version"></param> 
    public void LogDownload(string uuid, string channel, string device, string version)
    {
		Dictionary<string, string> post = new Dictionary<string, string>();
		
		// Sends only identity fields, unlike LogLogin, which also sends coin, gem, ticket, stage
		// and role data.
		post.Add("uuid", uuid);
		post.Add("version", version);
        post.Add("channel", channel);
        post.Add("device", device);
        StartCoroutine(POST("log_download", post));
    }
	
	
    /// <summary>
    ///老用户
    /// </summary>
    /// <param name="uuid"></param>
    /// <param name="channel"></param>
    /// <param name="device"></param>
    /// <param name="version"></param>
    public void LogLogin(string uuid, string channel, string device, string version)
    {
		Dictionary<string, string> post = new Dictionary<string, string>();

		post.Add("uuid", uuid);
        post.Add("channel", channel);
        post.Add("device", device);
        post.Add("version", version);

		// Numbers become strings by concatenation with string.Empty, which formats them with the
		// current culture.
		post.Add("coin", GameData.LolipopNum + string.Empty);
		post.Add("gem", GameData.GoldEggNum + string.Empty);
		post.Add("ticket", GameData.EnergyNum + string.Empty);

        // Sends one less than iCurrentMaxGuanka; for example, 12 is sent as stage_id 11.
        int curGk = GameData.iCurrentMaxGuanka - 1;

		post.Add("stage_id", curGk + string.Empty);
		post.Add("endless_score", GameData.historyScore + string.Empty);
		
		// Adds role_1 to role_5 as '1' or '0' from the first five entries of
		// PlayerConfig.bPlayerOwned, which must have at least five entries.
		for (int i = 0; i < 5; i++)
        {
			if (!PlayerConfig.bPlayerOwned[i])
			{
				post.Add("role_" + (i + 1), "0");	
			}
			else 
			{
				post.Add("role_" + (i + 1), "1");
			}
        }

        Debug.Log("unity function LogLogin" 
				+ "\nuuid:" + uuid + ", channel:" + channel + ", device:" + device + ", version:" + version);

		StartCoroutine(POST("log_login", post));
    }


    public void LogOrder(string order_name, float order_value, string pointId, string type)//计费点(param1)，购买的钱数(param2)，ID(param3)，计费方式
    {
        //paramater change start
        string paymentType = PayToolkit.GetInstance().GetPaymentType();//返回支付类型M-MM SDK; 
        string order_type = PayToolkit.GetInstance().GetProductDesc(pointId);//返回购买种类
        float toolCoin = PayToolkit.GetInstance().GetVirtualCurrency(pointId);//返回虚拟货币数
        //paramater change end

		Dictionary<string, string> post = new Dictionary<string, string>();
		
		// Identity comes from the static fields filled by NativeCallLogin, not from parameters.
		post.Add("uuid", device_uuid);
        post.Add("channel", app_channel);
        post.Add("device", device_name);
        post.Add("order_name", order_name);
        post.Add("order_value", order_value + string.Empty);
        post.Add("version", app_version);
        post.Add("order_type", order_type);
		StartCoroutine(POST("log_order", post));

        // The currency is always CNY here. toolCoin and paymentType go only to analytics and are
        // not posted to the server.
        TDGAUtils.GetInstance().OnChargeRequest(order_name, order_type, order_value, "CNY", toolCoin, paymentType);
	}
	
	
	public void LogPay(string order_name, float order_value)
    {
		Dictionary<string, string> post = new Dictionary<string, string>();
		
		post.Add("uuid", device_uuid);
        post.Add("order_name", order_name);
        post.Add("order_value", order_value + string.Empty);
		StartCoroutine(POST("log_pay", post));
        
		// Each call adds order_value to both the lifetime and the per-game totals; this method
		// does not filter repeated callbacks.
		GameData.RMBPayed += order_value;
		GameData.iRMBPayedPerGame += order_value;
		
		TDGAUtils.GetInstance().OnChargeSuccess(order_name);
	}
	
	
	
	/// <summary>
	/// Posts buy_type and buy_id with the device identity and version to the log_buy action.
	/// </summary>
	public void LogBuy(int buy_type, int buy_id)
    {
		Dictionary<string, string> post = new Dictionary<string, string>();
		
		post.Add("uuid", device_uuid);
        post.Add("channel", app_channel);
        post.Add("device", device_name);
        post.Add("buy_type", buy_type + string.Empty);
        post.Add("buy_id", buy_id + string.Empty);
        post.Add("version", app_version);
		StartCoroutine(POST("log_buy", post));
	}
	
	public void LogEndless(long game_time, int score, float pay, float user_pay, int role_id, int pet_id, int prop_1, int prop_2, int prop_3, int prop_4)
    {
		Dictionary<string, string> post = new Dictionary<string, string>();
		
		post.Add("uuid", device_uuid);
        post.Add("channel", app_channel);
        post.Add("device", device_name);
        post.Add("game_time", game_time + string.Empty);
        post.Add("score", score + string.Empty);
        post.Add("pay", pay + string.Empty);
        post.Add("user_pay", user_pay + string.Empty);
        post.Add("role_id", role_id + string.Empty);
        post.Add("pet_id", pet_id + string.Empty);
        post.Add("prop_1", prop_1 + string.Empty);
        post.Add("prop_2", prop_2 + string.Empty);
        post.Add("prop_3", prop_3 + string.Empty);
        post.Add("prop_4", prop_4 + string.Empty);
        post.Add("version", app_version);
		
		// prop_5, prop_6, reborn_num and gift_num come from the per-game counters in GameData, not
		// from parameters.
		post.Add("prop_5", GameData.xuepingUsePerGame + string.Empty);
		post.Add("prop_6", GameData.clearUsePerGame + string.Empty);
		post.Add("reborn_num", GameData.rebornPurchasePerGame + string.Empty);
		post.Add("gift_num", GameData.powerPackPurchasePerGame + string.Empty);
        

        //新多维统计数据
        Dictionary<string, object> dGA = new Dictionary<string, object>();
        // The analytics payload repeats the server fields but adds character and pet from game
        // state and leaves out identity and version.
        dGA.Add("character", GameState.iCurrentCharacter);
        dGA.Add("pet", PlayerConfig.iCurUsedPet);
        dGA.Add("game_time", game_time + string.Empty);
        dGA.Add("score", score + string.Empty);
        dGA.Add("pay", pay + string.Empty);
        dGA.Add("user_pay", user_pay + string.Empty);
        dGA.Add("role_id", role_id + string.Empty);
        dGA.Add("pet_id", pet_id + string.Empty);
        dGA.Add("prop_1", prop_1 + string.Empty);
        dGA.Add("prop_2", prop_2 + string.Empty);
        dGA.Add("prop_3", prop_3 + string.Empty);
        dGA.Add("prop_4", prop_4 + string.Empty);

        dGA.Add("prop_5", GameData.xuepingUsePerGame + string.Empty);
        dGA.Add("prop_6", GameData.clearUsePerGame + string.Empty);
        dGA.Add("reborn_num", GameData.rebornPurchasePerGame + string.Empty);
        dGA.Add("gift_num", GameData.powerPackPurchasePerGame + string.Empty);
        // PK-mode runs go only to analytics, under a different event name; only non-PK runs are
        // posted to log_endless.
        if (!GameState.isPKMode)
        {
            TalkingDataGA.OnEvent("endless_mode_end", dGA);

            StartCoroutine(POST("log_endless", post));
        }
        else
        {
            TalkingDataGA.OnEvent("pk_mode_end", dGA);
        }
    }
	
	
	public void LogStage(int stage_id, long game_time, int is_pass, int star, float user_pay, int role_id, int pet_id)
    {
		Dictionary<string, string> post = new Dictionary<string, string>();
		
		post.Add("uuid", device_uuid);
		post.Add("channel", app_channel);
		post.Add("device", device_name);
        post.Add("stage_id", stage_id + string.Empty);
        post.Add("game_time", game_time + string.Empty);
        post.Add("is_pass", is_pass + string.Empty);
        post.Add("star", star + string.Empty);
        post.Add("user_pay", user_pay + string.Empty);
        post.Add("role_id", role_id + string.Empty);
        post.Add("pet_id", pet_id + string.Empty);
		post.Add("version", app_version);
		// is_pass and star are sent as the integers the caller passes; nothing here checks their
		// range.
		StartCoroutine(POST("log_stage", post));
		
		Debug.Log("unity function LogStage" 
				+ "\nuuid:" + device_uuid + ", channel:" + app_channel + ", device:" + device_name);
    }
#endregion


	#region Game Code Method

	/* ------------------------------------
	 * GameGift
	 * ------------------------------------
	 */
	public void GameGift()
	{
		// Submits a fixed code to the same game_code action as NativeCallGameCode, so POST handles
		// the reply the same way.
		Dictionary<string, string> post = new Dictionary<string, string>();

	    post.Add("channel", app_channel);
	    post.Add("code_num", "83A6D49E66");
	    StartCoroutine(POST("game_code", post));
	    giftcode = "83A6D49E66";////判断礼物码是否有效
	}


	/* ------------------------------------
	 * NativeCallGameCode
	 * ------------------------------------
	 */
	public void NativeCallGameCode(string code)
	{
		Dictionary<string, string> post = new Dictionary<string, string>();

	    post.Add("channel", app_channel);
	    post.Add("code_num", code);// 32 charator

		StartCoroutine(POST("game_code", post));
		// Assigned after StartCoroutine returns, but POST reads it only after its yield, so it is
		// already set when the reply is checked.
		giftcode = code;
	}
	
	public void NativeCallPkToggle(string flag)
	{
		// Only the exact string "1" enables PK; anything else, such as "0" or " 1", disables it,
		// and a null flag throws.
		if (flag.Equals("1"))
		{
			GameState.isPkEnabled = true;
		}
		else
		{
			GameState.isPkEnabled = false;
		}
	}
	
	#endregion




	public void GetLibaoConfig()//超限实现礼包功能
	{
		Dictionary<string, string> post = new Dictionary<string, string>();
		
		post.Add("version", app_version);
		post.Add("carrier", sim_type);  //100: 移动, 200: 联通, 300：电信
		post.Add("channel", app_channel);
	    // POST changes the gift settings only when the reply's switch_info contains '|'.
	    StartCoroutine(POST("gift_switch", post));
	}


#region Main Method
	/// <summary>
	/// Form-encodes every pair, posts to host with the action as a query parameter, waits for the
	/// reply, then handles it according to the action.
	/// </summary>
	IEnumerator POST(string action, Dictionary<string, string> post)
	{
		WWWForm form = new WWWForm();

		foreach (KeyValuePair<string, string> post_arg in post)
		{
			form.AddField(post_arg.Key, post_arg.Value);
		}
	    // For example, action log_pay gives host + "?action=log_pay".
	    string url = host + "?action=" + action;

		Debug.Log(url);
		//HTTP 简单的http post [h获取数据]
        WWW www = new WWW(url, form);
		Debug.Log(url);

		// Suspends here until the response arrives; the caller's StartCoroutine returns at this
		// point.
		yield return www;
			
		// On a network or HTTP error only the error is logged and no game event fires, so a failed
		// game_code check shows nothing to the player.
		if (www.error == null)
		{
			JSONNode data = JSON.Parse(www.text);
			
			Debug.Log(action + "*****" + www.text);
			
			switch (action)
			{
				
				case "gift_switch":
					string switch_info = data["switch_info"].ToString();
					
					Debug.Log("ssss " + switch_info);
					
					// A reply whose switch_info has no '|' leaves the current gift settings as
					// they are.
					if (switch_info.Contains("|"))
					{
						GameData.SetLibaoSetting(switch_info);
					}
					break;
				
				case  "game_code":
							
					string status = data["status"].ToString();
					// A status other than "1" rejects the code. A code already saved locally is
					// rejected even when the server accepts it.
					if (!status.Equals("1"))
					{
						Debug.Log("game code is not correct");
						GameEventManager.TriggerShowGamecodeError();   //返回错误码提示
					}
					else if (GameData.IsGameCodeUsed(giftcode))
					{
						Debug.Log("game code is repeat");
						GameEventManager.TriggerShowGamecodeError();
					}
					else
					{
						Debug.Log("game code is correct");
						GameEventManager.TriggerShowGamecodeGift();  //返回弹出礼包码
						
						// Saved after the gift event fires, so the same code counts as repeated
						// next time.
						GameData.SaveGameCode(giftcode);  //保存礼物码
					}
					break;
					
				// The logging actions need no reply handling, so their replies are only printed.
				default:
					Debug.Log("DEFAULT");
					break;
			}
		}
		else
		{
			Debug.Log("error is :" + www.error);
		}
		// Runs after both branches, so the request is released whether or not it succeeded.
		www.Dispose();
	}
#endregion
}
