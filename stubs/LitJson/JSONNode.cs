/* ------------------------------------
 * Stand-in for the JSON reader the scripts were written against
 * (JSONNode, JSON.Parse), which no registry serves: a small reader
 * over the real LitJson package's JsonMapper and JsonData.
 * ------------------------------------
 */
namespace LitJson
{
	public class JSONNode
	{
		private JsonData json;

		public JSONNode(JsonData json)
		{
			this.json = json;
		}

		public JSONNode this[string key]
		{
			get { return new JSONNode(json[key]); }
		}

		public JSONNode this[int index]
		{
			get { return new JSONNode(json[index]); }
		}

		public int Count
		{
			get { return json.Count; }
		}

		// A plain value gives its text, without quotes; an object or an array its JSON.
		public override string ToString()
		{
			if (json.IsObject || json.IsArray)
			{
				return json.ToJson();
			}
			return json.ToString();
		}
	}

	public static class JSON
	{
		public static JSONNode Parse(string text)
		{
			return new JSONNode(JsonMapper.ToObject(text));
		}
	}
}
