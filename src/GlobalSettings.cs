using System.IO;
using LitJson;
using UnityEngine;

namespace ValsaTor
{
    /// <summary>
    /// The game's settings, read once from the app's data folder and written back by Save.
    /// </summary>
    public class GlobalSettings
    {
        private const string FileName = "GlobalSettings.json";
        private static GlobalSettings instance;

        public ConnectionSettings Connection = new ConnectionSettings();
        public GameSettings Game = new GameSettings();

        public static GlobalSettings Instance
        {
            get
            {
                if (instance == null)
                {
                    string path = FilePath();
                    // Defaults when nothing has been saved yet.
                    instance = File.Exists(path) ? JsonMapper.ToObject<GlobalSettings>(File.ReadAllText(path)) : new GlobalSettings();
                }
                return instance;
            }
        }

        public static void Save()
        {
            // Only the data is written: LitJson would follow the static Instance into itself.
            File.WriteAllText(FilePath(), JsonMapper.ToJson(new { Instance.Connection, Instance.Game }));
        }

        private static string FilePath()
        {
            return Path.Combine(Application.persistentDataPath, FileName);
        }

        /// <summary>
        /// Filled by the game's login flow.
        /// </summary>
        public class ConnectionSettings
        {
            public string UserId;
            public string HeadUrl;
        }

        public class GameSettings
        {
            public string HeadUrl;
            public DevType devType;
        }
    }
}
