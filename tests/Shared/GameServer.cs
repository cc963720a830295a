/*
 * Starts the stubs/GameServices project with dotnet run as a child process, on a free loopback
 * address and a new temporary data folder, and exposes both to the tests. Its output is queued
 * line by line; the constructor polls the queue until the server says it is listening, and Logged
 * searches it afterwards.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace Games.Tests
{
    /// <summary>Runs the game-server stand-in (stubs/GameServices) as the README starts it, on a free loopback port.</summary>
    public sealed class GameServer : IDisposable
    {
        readonly Process process = new Process();
        readonly ConcurrentQueue<string> output = new ConcurrentQueue<string>();
        public string DataFolder { get; } = Path.Combine(Path.GetTempPath(), "gs-tests-" + Guid.NewGuid().ToString("N"));
        public string Url { get; } = FreeLoopbackUrl();

        public GameServer()
        {
            // From tests/<project>/bin/<configuration>/net10.0 up to the root.
            string project = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../../stubs/GameServices"));
            process.StartInfo = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true };
            foreach (var arg in new[] { "run", "--project", project, "--", "--urls", Url, "--data", DataFolder })
                process.StartInfo.ArgumentList.Add(arg);
            process.OutputDataReceived += (sender, e) => { if (e.Data != null) output.Enqueue(e.Data); };
            process.Start();
            process.BeginOutputReadLine();
            // Checks every 100 ms for up to 1200 tries, about two minutes, and stops early once
            // the line appears or the process exits.
            for (int i = 0; i < 1200 && !Logged("listening on") && !process.HasExited; i++)
                Thread.Sleep(100);
            Assert.True(Logged("listening on"), "the stand-in did not start: " + project);
        }

        /// <summary>An address on this machine where nothing listens.</summary>
        public static string FreeLoopbackUrl()
        {
            // Port 0 lets the system choose an unused port; the listener stops at once, so the
            // port is free but another program could take it before it is used.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
            listener.Stop();
            return url;
        }

        /// <summary>
        /// Searches every line received since start, so text logged by earlier tests also matches.
        /// </summary>
        public bool Logged(string text) => output.Any(line => line.Contains(text));

        public void Dispose()
        {
            if (!process.HasExited)
            {
                // Kill(true) ends the whole process tree, including the program that dotnet run
                // launched.
                process.Kill(true);
                process.WaitForExit();
            }
            process.Dispose();
            // A folder that cannot be removed is left behind rather than failing the test.
            try { Directory.Delete(DataFolder, true); } catch (IOException) { }
        }
    }
}
