using System;
using System.IO;
using UnityEngine;

// Set-up shared by the tests that play the game: the server stand-in in-process, the game's addresses mapped to it,
// a fresh save folder, and the start's scene list loaded at Login, driven by the start's commands.
static class Play
{
    static GameServer.Server server;
    public static StringWriter Screen = new StringWriter();
    public static Commands Commands = new Commands(Screen);

    public static GameServer.Server Server
    {
        get
        {
            if (server == null)
            {
                server = new GameServer.Server();
                server.Start(0, GameServer.Server.SocketPort);
                Scenes.RegisterAll();
                Console.SetOut(Screen);
                Console.SetError(Screen);
            }
            return server;
        }
    }

    // A new install at the logo, talking to the server stand-in.
    public static void Boot()
    {
        Rig.Fresh();
        string map = "play.server.example=127.0.0.1:" + Server.HttpPort;
        foreach (string fixedHost in new[] { "203.0.113.10:8080", "203.0.113.20:3000", "203.0.113.20:8080", "203.0.113.30:8080", "203.0.113.40:8080" })
            map += "," + fixedHost + "=127.0.0.1:" + Server.HttpPort;
        Environment.SetEnvironmentVariable("UNITY_HOST_MAP", map);
        Application.LoadLevel(Scene_Type.Login.ToString());
    }

    // Runs command lines; returns what they printed.
    public static string Do(params string[] lines)
    {
        Screen.GetStringBuilder().Clear();
        foreach (string line in lines)
            Commands.Run(line);
        return Screen.ToString();
    }

    // A tourist's first start, through the tutorial as player/example.txt takes it, to the main menu.
    public static void ToMainMenu()
    {
        Boot();
        foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "example.txt")))
            if (line.Trim() != "quit")
                Commands.Run(line);
    }

    public static GameServer.User User
    {
        get { lock (Server.Lock) return Server.Users[Globle.User_Info.userid]; }
    }
}
