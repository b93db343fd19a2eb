/*
 * Holds the plugin's version constants and picks the game-services client, returning a DummyClient
 * when running in the Unity editor and an AndroidClient otherwise.
 */
using GooglePlayGames;
using UnityEngine;

using GooglePlayGames.Android;
using GooglePlayGames.BasicApi;


namespace GooglePlayGames
{
    public class PluginVersion {
        public const int VersionInt = 2306;
        public const string VersionString = "0.9.02";
        public const long MinGmsCoreVersionCode = 4452000;
    }

    internal class PlayGamesClientFactory
    {
        public PlayGamesClientFactory()
        {
        }


        internal static IPlayGamesClient GetPlatformPlayGamesClient()
        {
            if (Application.isEditor)
            {
                return new DummyClient();
            }

            return new AndroidClient();
        }
    }
}
