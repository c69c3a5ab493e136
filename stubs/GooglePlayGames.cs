// Stand-in for the Google Play Games plugin: its platform signs in this machine's user, keeps
// leaderboards like the game centre stand-in, and gives an ID token that follows from the account.
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public Builder RequestIdToken()
            {
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }
}

namespace GooglePlayGames
{
    using GooglePlayGames.BasicApi;

    public class PlayGamesPlatform : ScoreKeepingPlatform
    {
        private static PlayGamesPlatform instance;

        private readonly PlayGamesLocalUser user = new PlayGamesLocalUser();

        public static bool DebugLogEnabled { get; set; }

        public override ILocalUser localUser
        {
            get { return user; }
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            if (instance == null)
            {
                instance = new PlayGamesPlatform();
            }
        }

        public static PlayGamesPlatform Activate()
        {
            if (instance == null)
            {
                instance = new PlayGamesPlatform();
            }
            Social.Active = instance;
            return instance;
        }

        // Social.Reset uses this so a fresh launch starts signed out.
        internal static void ForgetInstance()
        {
            instance = null;
        }
    }

    public class PlayGamesLocalUser : MachineLocalUser
    {
        /// <summary>
        /// "" before sign-in; then "account.hash", the hash being the hex SHA-256 of the account
        /// name, so the same account gets the same token on every run.
        /// </summary>
        public string GetIdToken()
        {
            if (!authenticated)
            {
                return "";
            }
            string hash = Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(userName)));
            return userName + "." + hash;
        }
    }
}
