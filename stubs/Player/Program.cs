// Stands in for the Unity player: `dotnet run --project stubs/Player [-- --test-login] [--no-story]`
// runs the client in real time and reads commands from standard input, one a line.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Threading;

namespace Player
{
    public static class Program
    {
        private const float FrameTime = 1 / 30f;

        public static void Main(string[] args)
        {
            Host.Start(Array.IndexOf(args, "--test-login") >= 0, Array.IndexOf(args, "--no-story") < 0);
            BlockingCollection<string> commands = new BlockingCollection<string>();
            Thread reader = new Thread(() =>
            {
                string line;
                while ((line = Console.In.ReadLine()) != null) commands.Add(line);
                commands.Add("quit");
            });
            reader.IsBackground = true;
            reader.Start();

            Stopwatch clock = Stopwatch.StartNew();
            double last = 0;
            double waitUntil = 0;
            string release = null;
            while (true)
            {
                double now = clock.Elapsed.TotalSeconds;
                // Each frame's delta is capped at 0.1 s, tighter than Unity's default maximum
                // delta time of a third of a second.
                Host.Frame((float)Math.Min(now - last, 0.1));
                last = now;
                if (release != null)
                {
                    Host.Execute(release);
                    release = null;
                }
                string command;
                while (now >= waitUntil && release == null && commands.TryTake(out command))
                {
                    command = command.Trim();
                    if (command.Length == 0 || command.StartsWith("#")) continue;
                    Console.WriteLine("> " + command);
                    if (command == "quit") return;
                    if (command.StartsWith("wait "))
                    {
                        waitUntil = now + double.Parse(command.Substring(5), CultureInfo.InvariantCulture);
                    }
                    else if (command.StartsWith("tap "))
                    {
                        Console.WriteLine(Host.Execute("press " + command.Substring(4)));
                        release = "release " + command.Substring(4);
                    }
                    else
                    {
                        try
                        {
                            Console.WriteLine(Host.Execute(command));
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine(e.Message);
                        }
                    }
                }
                Thread.Sleep(Math.Max(0, (int)((FrameTime - (clock.Elapsed.TotalSeconds - now)) * 1000)));
            }
        }
    }
}
