/* ------------------------------------
 * Stand-in for the Unity engine: the engine is not rebuilt here.
 * Only what the game's scripts and the start (example/) call:
 * components on GameObjects, coroutines run frame by frame, Debug.Log,
 * the platform, and WWW posting a form over HTTP.
 * ------------------------------------
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class Object
	{
		// Scenes are never unloaded here: nothing to keep.
		public static void DontDestroyOnLoad(Object target)
		{
		}
	}

	public class GameObject : Object
	{
		public string name;

		public GameObject(string name)
		{
			this.name = name;
		}

		// Creates the script on this object, then calls its Awake and its Start, as the engine does.
		public T AddComponent<T>() where T : MonoBehaviour, new()
		{
			T component = new T();
			component.gameObject = this;
			Send(component, "Awake");
			Send(component, "Start");
			return component;
		}

		static void Send(MonoBehaviour component, string message)
		{
			MethodInfo method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
			{
				method.Invoke(component, null);
			}
		}
	}

	public class MonoBehaviour : Object
	{
		public GameObject gameObject;

		private static List<IEnumerator> coroutines = new List<IEnumerator>();

		// Runs the routine at once up to its first yield; RunFrames goes on with it.
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				coroutines.Add(routine);
			}
		}

		/* ------------------------------------
		 * RunFrames: the engine's frames, until every started coroutine has ended.
		 * A routine that yields a WWW goes on in the first frame after it is done.
		 * ------------------------------------
		 */
		public static void RunFrames()
		{
			while (coroutines.Count > 0)
			{
				Thread.Sleep(1);
				foreach (IEnumerator routine in coroutines.ToArray())
				{
					WWW www = routine.Current as WWW;
					if ((www == null || www.isDone) && !routine.MoveNext())
					{
						coroutines.Remove(routine);
					}
				}
			}
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public enum RuntimePlatform
	{
		LinuxPlayer,
		Android,
		IPhonePlayer
	}

	public static class Application
	{
		// This machine is no Android phone or iPhone.
		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.LinuxPlayer; }
		}
	}

	// Java is reached only on an Android device, and there is none here.
	public class AndroidJavaObject : IDisposable
	{
		public void Call(string methodName, params object[] args)
		{
			throw new PlatformNotSupportedException("no Android device here");
		}

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
		{
			throw new PlatformNotSupportedException("no Android device here");
		}

		public T GetStatic<T>(string fieldName)
		{
			return default(T);
		}
	}

	public class WWWForm
	{
		public List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}
	}

	/* ------------------------------------
	 * WWW: posts the form (application/x-www-form-urlencoded) with HttpClient.
	 * error is null on success, else the failure or the HTTP status.
	 * Dispose releases the response.
	 * ------------------------------------
	 */
	public class WWW : IDisposable
	{
		private static HttpClient client = new HttpClient();
		private Task request;
		private HttpResponseMessage response;

		public string text;
		public string error;

		public WWW(string url, WWWForm form)
		{
			request = Post(url, form);
		}

		public bool isDone
		{
			get { return request.IsCompleted; }
		}

		async Task Post(string url, WWWForm form)
		{
			try
			{
				response = await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
				text = await response.Content.ReadAsStringAsync();
				if (!response.IsSuccessStatusCode)
				{
					error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}

		public void Dispose()
		{
			if (response != null)
			{
				response.Dispose();
			}
		}
	}
}
