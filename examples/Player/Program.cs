/*
 * When the game's patch URL points at the local default, a local GameServerHost is started with
 * the server-data folder. Setup.Start then builds the game. The main loop either runs a command
 * from standard input or runs one frame while waiting, and stops the server on exit.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using UnityEngine;

namespace Player
{
    // The Unity player's part: starts the server stand-in when the game points at this machine, builds the
    // game, then runs frames and takes one command a line from standard input.
    static class Program
    {
        /// <summary>
        /// Only this exact URL starts the local server, on port 8300. Any other patch address
        /// leaves server null.
        /// </summary>
        const string DefaultPatch = "http://127.0.0.1:8300/patch";

        static int Main()
        {
            GameServer.GameServerHost server = null;
            if (Raldavik.SERVER_URL.patch == DefaultPatch)
            {
                // FindServerData throws when the folder is missing, and that happens before the
                // game is set up.
                server = new GameServer.GameServerHost(8300, FindServerData());
                server.Start();
            }

            // Runs after the server has started, since it loads the title and settles frames.
            Setup.Start();

            // Lines are read on their own thread so frames keep running while nothing is typed.
            BlockingCollection<string> lines = new BlockingCollection<string>();
            Thread reader = new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                    lines.Add(line);
                // Marks the end of input, so the main loop can leave once every line is taken.
                lines.CompleteAdding();
            });
            reader.IsBackground = true;
            reader.Start();

            while (!Engine.QuitRequested)
            {
                string line;
                // Waits up to 16 ms for a line. A command settles frames itself; an empty wait
                // runs a single frame.
                if (lines.TryTake(out line, 16))
                {
                    string output = Commands.Execute(line);
                    if (output.Length > 0)
                        Console.WriteLine(output);
                }
                else if (lines.IsCompleted)
                {
                    // Input has closed and every line has been handled, so the loop ends without
                    // Application.Quit.
                    break;
                }
                else
                {
                    Engine.RunFrame();
                }
            }

            if (server != null)
                server.Stop();
            return 0;
        }

        // examples/server-data from the working folder or the program's folder, looking upwards.
        static string FindServerData()
        {
            // The working folder is searched first, then the program's folder, each from that
            // folder up to the root.
            foreach (string start in new string[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            {
                for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                {
                    string path = Path.Combine(dir.FullName, "examples", "server-data");
                    if (Directory.Exists(path))
                        return path;
                }
            }
            throw new DirectoryNotFoundException("examples/server-data not found");
        }
    }

    // Registers the scenes, creates the objects kept across scenes and opens the title. Tests call it too.
    public static class Setup
    {
        public static void Start()
        {
            // The names map to the Build methods that lay out each scene.
            Engine.RegisterScene("TITLE", TitleScene.Build);
            Engine.RegisterScene("LOGIN", LoginScene.Build);
            Engine.RegisterScene("MAIN", MainScene.Build);
            Engine.RegisterScene("CLUB", ClubScene.Build);
            Engine.RegisterScene("RANK", RankScene.Build);
            Engine.RegisterScene("MESSAGE", MessageScene.Build);

            // These objects survive scene loads and are created before any scene is loaded.
            Keep<RaldavikServer>("RaldavikServer");
            Keep<UtilManager>("UtilManager");
            Keep<ResourceManager>("ResourceManager");
            Keep<PopupManager>("PopupManager");
            Keep<PopupMenuScript>("PopupMenu");
            Keep<SceneManager>("SceneManager");
            Keep<PhotoManager>("PhotoManager");
            Keep<GPSManager>("GPSManager");
            Keep<NativeManager>("NativeManager");
            Keep<NetworkManager>("NetworkManager");
            Keep<SideMenuManager>("SideMenu");
            Keep<StatusBarScript>("StatusBar");
            Keep<SubMenuScript>("SubMenu");

            // SceneManager.instance is read only after the SceneManager object above exists.
            // Settle then lets the title build before the first command is read.
            SceneManager.instance.LoadScene(SceneManager.SceneID.TITLE);
            Commands.Settle();
        }

        static void Keep<T>(string name) where T : Component
        {
            GameObject obj = new GameObject(name);
            obj.AddComponent<T>();
            UnityEngine.Object.DontDestroyOnLoad(obj);
        }
    }
}
