using System;

namespace Raldavik
{
	/// <summary>
	/// Server addresses, all under the base address in GAME_SERVER (this machine when unset).
	/// </summary>
	public class SERVER_URL
	{
		public static string game { get { return GetBaseUrl() + "/game/"; } }
		public static string patch { get { return GetBaseUrl() + "/patch"; } }
		public static string order { get { return GetBaseUrl() + "/order"; } }

		// Read on each use, so a changed setting applies to the next request.
		static string GetBaseUrl()
		{
			string url = Environment.GetEnvironmentVariable("GAME_SERVER");
			if (string.IsNullOrEmpty(url))
			{
				return "http://127.0.0.1:8300";
			}
			return url.TrimEnd('/');
		}
	}
}
