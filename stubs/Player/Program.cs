// The start program standing in for the Unity player: runs frames in real time (30 a second) and applies typed commands between two frames.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.OutputEncoding = System.Text.Encoding.UTF8;
            int port = -1;
            string platform = null;
            string data = Path.Combine(Path.GetTempPath(), "unity-player-data");
            for (int i = 0; i < args.Length; i++)
            {
                string next = i + 1 < args.Length ? args[i + 1] : null;
                switch (args[i])
                {
                    case "--port": port = int.Parse(next); i++; break;
                    case "--platform": platform = next; i++; break;
                    case "--data": data = next; i++; break;
                    case "--sdk-user": Boot.SdkUser = next; i++; break;
                    // Unknown arguments end the program with exit code 2, whereas a Unity player
                    // starts anyway and leaves extra arguments for scripts to read.
                    default:
                        Console.Error.WriteLine("usage: Player [--port N] [--platform Android] [--data DIR] [--sdk-user ID]");
                        return 2;
                }
            }

            Boot.Start(data, platform);
            if (port > 0)
                Singleton<ServerConfig>.Instance.LoginServerPort = port;

            BlockingCollection<string> commands = new BlockingCollection<string>();
            Thread reader = new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                    commands.Add(line);
                commands.CompleteAdding();
            });
            reader.IsBackground = true;
            reader.Start();

            // Frames are paced at a fixed 30 a second, and nothing in this loop reads
            // Application.targetFrameRate, which sets the frame rate in Unity.
            const double frameMs = 1000.0 / 30.0;
            Stopwatch clock = Stopwatch.StartNew();
            long frame = 0;
            while (true)
            {
                Step();
                frame++;
                string command;
                while (commands.TryTake(out command))
                {
                    if (command.Trim() == "quit")
                        return 0;
                    try
                    {
                        string output = Boot.Run(command);
                        if (!string.IsNullOrEmpty(output))
                            Console.WriteLine(output);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("error: " + e);
                    }
                    Console.Out.Flush();
                }
                if (commands.IsCompleted)
                    return 0;
                double wait = frame * frameMs - clock.Elapsed.TotalMilliseconds;
                if (wait > 0)
                    Thread.Sleep((int)wait);
            }
        }

        static void Step()
        {
            try
            {
                EngineRuntime.Step(1);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("frame error: " + e);
            }
        }
    }
}
