/* ------------------------------------
 * The start: does the engine's part. Adds the game's scripts to a GameObject,
 * then calls their public methods from standard input, a line each: "Method args".
 * ------------------------------------
 */
using System;
using System.Reflection;
using LitJson;
using UnityEngine;

public class Example
{
	static void Main(string[] args)
	{
		// The log server's URL in place of the fixed address, keeping the path
		LogClientConnect.host = LogClientConnect.host.Replace(LogClientConnect.ip, args[0].TrimEnd('/'));

		GameObject game = new GameObject("Game");
		object[] scripts = { game.AddComponent<LogClientConnect>(), game.AddComponent<ParseJSON>() };

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(new char[]{' '}, 2);
			foreach (object script in scripts)
			{
				MethodInfo method = script.GetType().GetMethod(words[0]);
				if (method == null)
				{
					continue;
				}
				ParameterInfo[] parameters = method.GetParameters();
				string rest = words.Length > 1 ? words[1] : string.Empty;
				string[] values = parameters.Length == 1 ? new string[]{ rest } : rest.Split(new char[]{' '}, StringSplitOptions.RemoveEmptyEntries);
				object[] arguments = new object[parameters.Length];
				for (int i = 0; i < parameters.Length; i++)
				{
					arguments[i] = Convert.ChangeType(values[i], parameters[i].ParameterType);
				}
				object result = method.Invoke(script, arguments);
				MonoBehaviour.RunFrames();
				if (method.ReturnType != typeof(void))
				{
					Console.WriteLine(JsonMapper.ToJson(result));
				}
			}
		}
	}
}
