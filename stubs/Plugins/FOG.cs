// Stand-in for the games portal plugin: no portal is reached here, a link is logged instead of
// opened. The classes below are only named by the game's callback signatures.
using UnityEngine;

namespace FOG
{
	public static class API
	{
		public static void GoToURL(string url)
		{
			Debug.Log("open URL " + url);
		}
	}
}

public class JSONObject
{
}

public class FOGUser
{
}

public class FOGScore
{
}
