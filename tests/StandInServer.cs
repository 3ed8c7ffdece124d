/*
 * Starts BradServer.exe under mono in the test's base directory, with free ports and a fresh temp
 * folder, and blocks until its tracker port accepts TCP connections. Say writes to the process's
 * redirected standard input. Dispose kills the process and deletes the whole folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace BRADERA.Tests
{
    /// <summary>
    /// Runs the stand-in server (bin/BradServer.exe) on free ports, with its own files and data
    /// folders, for one test.
    /// </summary>
    internal sealed class StandInServer : IDisposable
    {
        /// <summary>
        /// Field initialisers run before the constructor body, so both ports are known when the
        /// command line is built.
        /// </summary>
        public readonly int Port = FreePort(), TrackerPort = FreePort();
        public readonly string Files, Data;
        readonly string dir = Path.Combine(Path.GetTempPath(), "bradserver-" + Guid.NewGuid().ToString("N"));
        readonly Process process;

        public StandInServer(int slots = 2)
        {
            Files = Path.Combine(dir, "files");
            Data = Path.Combine(dir, "data");
            Directory.CreateDirectory(Files);
            process = Process.Start(new ProcessStartInfo("mono", string.Format("BradServer.exe --port {0} --tracker {1} --files \"{2}\" --data \"{3}\" --slots {4} --parent {5}", Port, TrackerPort, Files, Data, slots, Process.GetCurrentProcess().Id))
                { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardInput = true, WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory });
            // The output is redirected, so it has to be read: a full pipe would block the server,
            // and the empty handler drops each line.
            process.OutputDataReceived += delegate { };
            process.BeginOutputReadLine();
            // Up to 101 attempts 100 ms apart, about 10 s, then the last SocketException
            // propagates.
            for (int i = 0; ; i++)
            {
                try { new TcpClient("127.0.0.1", TrackerPort).Close(); break; }
                catch (SocketException) { if (i == 100) throw; Thread.Sleep(100); }
            }
        }

        /// <summary>Types a line on the server's console.</summary>
        public void Say(string line) { process.StandardInput.WriteLine(line); }

        static int FreePort()
        {
            // Port 0 lets the OS choose a free port, which is read back before the listener stops.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        public void Dispose()
        {
            // Kill throws InvalidOperationException if the process has already exited; swallowing
            // it still lets the folder be deleted.
            try { process.Kill(); process.WaitForExit(); } catch (InvalidOperationException) { }
            Directory.Delete(dir, true);
        }
    }
}
