// The start: runs the game in real time (about 30 frames a second), typing what arrives on standard input.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;

public static class Program
{
    public static int Main(string[] args)
    {
        System.Console.OutputEncoding = System.Text.Encoding.UTF8;
        GameHost host = new GameHost(System.Console.Out);
        BlockingCollection<string> lines = new BlockingCollection<string>();
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = System.Console.In.ReadLine()) != null)
                lines.Add(line);
            lines.CompleteAdding();
        }) { IsBackground = true };

        host.Start();
        reader.Start();

        Stopwatch clock = Stopwatch.StartNew();
        long frame = 0;
        double endAt = double.MaxValue;
        while (!host.QuitRequested)
        {
            while (lines.TryTake(out string line))
                host.Enqueue(line);
            if (lines.IsCompleted && host.Idle && endAt == double.MaxValue)
                endAt = host.Time + 3.0;
            if (host.Time >= endAt)
                break;
            host.Step();
            System.Console.Out.Flush();
            frame++;
            double due = frame * GameHost.FrameTime * 1000.0;
            double now = clock.Elapsed.TotalMilliseconds;
            if (due > now)
                Thread.Sleep((int)(due - now));
        }
        System.Console.Out.Flush();
        return 0;
    }
}
