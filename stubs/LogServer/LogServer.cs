/* ------------------------------------
 * Stand-in for the game's log server: not rebuilt here.
 * dotnet run --project stubs/LogServer -- URL SWITCH_INFO [GIFT_CODE ...]
 * Answers any path under URL on this machine, prints each action with its posted fields;
 * gift_switch answers the switch text, game_code status 1 for a code it was given, else 0;
 * every other action status 1.
 * ------------------------------------
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Web;

public class LogServer
{
	private HttpListener listener = new HttpListener();
	private string switchInfo;
	private List<string> giftCodes;

	// What was posted, in order: (action, fields)
	public List<KeyValuePair<string, NameValueCollection>> received = new List<KeyValuePair<string, NameValueCollection>>();

	public LogServer(string url, string switchInfo, IEnumerable<string> giftCodes)
	{
		this.switchInfo = switchInfo;
		this.giftCodes = new List<string>(giftCodes);
		listener.Prefixes.Add(url.TrimEnd('/') + "/");
	}

	public void Start()
	{
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	void Serve()
	{
		while (true)
		{
			HttpListenerContext context = listener.GetContext();
			string action = context.Request.QueryString["action"];
			NameValueCollection fields = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
			string line = action;
			foreach (string key in fields)
			{
				line += " " + key + "=" + fields[key];
			}
			Console.WriteLine(line);

			Dictionary<string, string> answer = new Dictionary<string, string>();
			if (action == "gift_switch")
			{
				answer["switch_info"] = switchInfo;
			}
			else if (action == "game_code")
			{
				answer["status"] = giftCodes.Contains(fields["code_num"]) ? "1" : "0";
			}
			else
			{
				answer["status"] = "1";
			}
			lock (received)
			{
				received.Add(new KeyValuePair<string, NameValueCollection>(action, fields));
			}
			byte[] body = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(answer));
			context.Response.ContentType = "application/json";
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}
	}

	static void Main(string[] args)
	{
		LogServer server = new LogServer(args[0], args[1], args[2..]);
		server.Start();
		Console.WriteLine("log server on " + args[0]);
		Thread.Sleep(Timeout.Infinite);
	}
}
