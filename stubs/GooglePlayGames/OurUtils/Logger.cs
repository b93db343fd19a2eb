// Stand-in for the Play Games plugin's helpers: the logger its clients use.
using UnityEngine;

namespace GooglePlayGames.OurUtils
{
	public static class Logger
	{
		public static void d(string message) => Debug.Log("Play Games: " + message);
	}
}
