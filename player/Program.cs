using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using UnityEngine;

/// <summary>
/// Starts the game at its first scene and runs it in real time, one command a line from standard
/// input; the screen is printed after each command and whenever the scene changes by itself.
/// </summary>
public static class Program
{
    public static void Main(string[] arrArgs)
    {
        string sDataDir = Application.persistentDataPath;
        int iData = Array.IndexOf(arrArgs, "--data");
        if (iData >= 0 && iData + 1 < arrArgs.Length)
        {
            sDataDir = Path.GetFullPath(arrArgs[iData + 1]);
        }

        BlockingCollection<string> queueCommands = new BlockingCollection<string>();
        Thread threadReader = new Thread(() =>
        {
            string sLine;
            while ((sLine = Console.ReadLine()) != null) queueCommands.Add(sLine);
            queueCommands.CompleteAdding();
        });
        threadReader.IsBackground = true;
        threadReader.Start();

        Player player = new Player(sDataDir, true);
        Console.Write(player.Screen());
        string sScene = Engine.ActiveScene;
        while (!player.Stopped && !Engine.QuitRequested)
        {
            string sCommand;
            if (queueCommands.TryTake(out sCommand, (int)(Player.FRAME_TIME * 1000)))
            {
                Console.WriteLine("$ " + sCommand);
                Console.Write(player.Execute(sCommand));
            }
            else if (queueCommands.IsCompleted)
            {
                break;
            }
            else
            {
                player.RunFrame();
                if (Engine.ActiveScene != sScene || Engine.Events.Count > 0) Console.Write(player.Screen());
            }
            sScene = Engine.ActiveScene;
        }
    }
}
