using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GameServer;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Base of the job tests: one server stand-in for the run, on a free port of this machine, with a data folder that
    /// each test fills with the replies it needs; the engine reset and the Player's start run again for every test.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        static GameServerHost server;
        static string dataFolder;
        static readonly List<string> log = new List<string>();

        protected GameTest()
        {
            if (server == null)
            {
                string root = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
                dataFolder = Path.Combine(root, "server");
                Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(root, "device"));
                server = new GameServerHost(0, dataFolder);
                server.Start();
                Environment.SetEnvironmentVariable("GAME_SERVER", server.BaseUrl);
                Application.logMessageReceived += (condition, stack, type) => { lock (log) { log.Add(condition); } };
            }
            Engine.Reset();
            if (Directory.Exists(dataFolder))
            {
                Directory.Delete(dataFolder, true);
            }
            Directory.CreateDirectory(Path.Combine(dataFolder, "replies"));
            Directory.CreateDirectory(Path.Combine(dataFolder, "patch"));
            lock (server.Requests) { server.Requests.Clear(); }
            lock (log) { log.Clear(); }
            Environment.SetEnvironmentVariable("GAME_LOCATION", null);
            Environment.SetEnvironmentVariable("GAME_SNS_UID", null);
            PlayerPrefs.DeleteAll();
        }

        public void Dispose()
        {
            Engine.Reset();
        }

        /// <summary>Writes the stand-in's reply for a command.</summary>
        protected static void Reply(string command, string json)
        {
            File.WriteAllText(Path.Combine(dataFolder, "replies", command + ".json"), json);
        }

        /// <summary>Writes a file that the stand-in serves by GET.</summary>
        protected static void ServeFile(string path, byte[] content)
        {
            string full = Path.Combine(dataFolder, path);
            Directory.CreateDirectory(Path.GetDirectoryName(full));
            File.WriteAllBytes(full, content);
        }

        /// <summary>The Player's start: the kept objects and the TITLE scene.</summary>
        protected static void StartGame()
        {
            Player.Setup.Start();
        }

        /// <summary>
        /// Signs in through the channel SDK as user 1001 and lands in MAIN; the lobby reply carries the given fields
        /// (a JSON fragment starting with a comma) after its nickname "Mina", exp 350 and gender 1.
        /// </summary>
        protected static void SignIn(string lobbyFields = "")
        {
            ServeFile("patch/servercheck.txt", System.Text.Encoding.UTF8.GetBytes("{\"status\":0}"));
            Reply("auth_info", "{\"result\":0,\"seq\":1,\"json_key\":\"k\"}");
            Reply("auth_login", "{\"result\":0,\"session_id\":\"s1\",\"user_uid\":1001,\"dbno\":1,\"friends_slot_count\":20,\"CardData\":[]}");
            Reply("lobby_info", "{\"result\":0,\"nickname\":\"Mina\",\"exp\":350,\"gender\":1,\"friend_list\":\"\",\"utc_date\":1765600000" + lobbyFields + "}");
            StartGame();
            Run("NativeManager SnowFish_LoginRequest P1|{E7FDED80-15C8FD56}|u1001|t1|");
        }

        /// <summary>One line of the Player's input; what it prints.</summary>
        protected static string Run(string line)
        {
            return Player.Commands.Execute(line);
        }

        /// <summary>
        /// A reply's list field: an array of JSON strings, one an item; an item given as text is JSON written with
        /// single quotes, any other item is serialized.
        /// </summary>
        protected static string List(params object[] items)
        {
            return JsonConvert.SerializeObject(items.Select(i => i is string ? ((string)i).Replace('\'', '"') : JsonConvert.SerializeObject(i)).ToArray());
        }

        /// <summary>The commands the game sent, oldest first.</summary>
        protected static List<ServerRequest> Requests
        {
            get { lock (server.Requests) { return server.Requests.Where(r => r.Method == "POST").ToList(); } }
        }

        protected static List<string> Commands
        {
            get { return Requests.Select(r => r.Command).ToList(); }
        }

        /// <summary>The body of the last request of a command, as JSON.</summary>
        protected static Newtonsoft.Json.Linq.JObject Body(string command)
        {
            return Newtonsoft.Json.Linq.JObject.Parse(Requests.Last(r => r.Command == command).Body);
        }

        protected static List<string> Log
        {
            get { lock (log) { return log.ToList(); } }
        }

        protected static T Find<T>(string name) where T : Component
        {
            return GameObject.Find(name).GetComponent<T>();
        }

        protected static string Popup
        {
            get { return PopupManager.instance.CurrentMessage; }
        }
    }
}
