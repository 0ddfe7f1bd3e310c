using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.ProjectModel;
using Microsoft.Win32;

namespace ArtOfTest.Runner.Tests
{
    // Runs the command-line runner (ArtOfTest.Runner.exe under Mono, or its CommandLineRunner in this process) with its
    // own settings: the framework's registry (Mono keeps it in files under MONO_REGISTRY_PATH) names the chromium to
    // launch, the browser profile goes under XDG_DATA_HOME, and the example project is copied to a temporary folder; its
    // page is served on 127.0.0.1. Every process left running from the temporary folder (the runs' chromium) is ended
    // when the fixture is disposed.
    public sealed class RunnerFixture : IDisposable
    {
        private readonly HttpListener _server;
        private readonly string _pages;

        public RunnerFixture()
        {
            Root = Path.Combine(Path.GetTempPath(), "runner-tests-" + Guid.NewGuid().ToString("N"));
            Project = Path.Combine(Root, "RunnerProject");
            CopyFolder(FindExample(), Project);
            _pages = Path.Combine(Project, "Pages");

            // The same settings for the runs in this process (the runner called in process) and for the runner's
            // processes, which inherit the environment.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Root, "data"));
            string chromium = Environment.GetEnvironmentVariable("CHROMIUM") ?? "/usr/bin/chromium";
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Telerik\TestStudio", "ChromeExePath", chromium);
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Telerik\TestStudio", "ChromeArguments", "--no-sandbox --disable-gpu");

            // The pages are served at a free port; the list's settings name it as the base URL, against which the
            // tests' steps navigate (the model's files are read here once their types are indexed, as a runner's
            // construction does).
            BaseUrl = "http://127.0.0.1:" + FreePort() + "/";
            new CommandLineRunner();
            ListPath = Path.Combine(Project, "TestLists", "Both.aiilist");
            TestList list = TestList.LoadFromFile(ListPath);
            list.Settings.Web.BaseUrl = BaseUrl.TrimEnd('/');
            new FileHandler<TestList>().SaveToDisk(ListPath, list);

            _server = new HttpListener();
            _server.Prefixes.Add(BaseUrl);
            _server.Start();
            _server.BeginGetContext(Answer, null);
        }

        public string Root { get; }

        public string BaseUrl { get; }

        // The copy of the example project.
        public string Project { get; }

        // Its test list.
        public string ListPath { get; }

        // The list's run settings, read anew for each run.
        public Settings ReadSettings()
        {
            return TestList.LoadFromFile(ListPath).Settings;
        }

        // Starts the runner with the arguments (its output redirected; backslashes in its paths mapped).
        public Process Start(params string[] args)
        {
            ProcessStartInfo info = new ProcessStartInfo("mono",
                "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ArtOfTest.Runner.exe") + "\" " + string.Join(" ", Array.ConvertAll(args, a => "\"" + a + "\"")));
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            return Process.Start(info);
        }

        // Runs the runner with the arguments; its exit code and what it wrote.
        public int Run(out string output, params string[] args)
        {
            using (Process runner = Start(args))
            {
                StringBuilder text = new StringBuilder();
                runner.OutputDataReceived += (s, e) => { lock (text) text.AppendLine(e.Data); };
                runner.ErrorDataReceived += (s, e) => { lock (text) text.AppendLine(e.Data); };
                runner.BeginOutputReadLine();
                runner.BeginErrorReadLine();
                if (!runner.WaitForExit(180000))
                {
                    runner.Kill();
                    throw new TimeoutException("The runner did not exit in 3 minutes.");
                }
                runner.WaitForExit();
                lock (text)
                {
                    output = text.ToString();
                }
                return runner.ExitCode;
            }
        }

        private static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private static string FindExample()
        {
            for (DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
            {
                string example = Path.Combine(dir.FullName, "examples", "RunnerProject");
                if (Directory.Exists(example))
                {
                    return example;
                }
            }
            throw new DirectoryNotFoundException("examples/RunnerProject");
        }

        private static void CopyFolder(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
            {
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            }
            foreach (string dir in Directory.GetDirectories(from))
            {
                CopyFolder(dir, Path.Combine(to, Path.GetFileName(dir)));
            }
        }

        // Serves the project's Pages folder; answers one request and waits for the next.
        private void Answer(IAsyncResult result)
        {
            try
            {
                HttpListenerContext context = _server.EndGetContext(result);
                _server.BeginGetContext(Answer, null);
                string file = Path.Combine(_pages, Path.GetFileName(context.Request.Url.AbsolutePath));
                bool found = File.Exists(file);
                byte[] body = found ? File.ReadAllBytes(file) : Encoding.UTF8.GetBytes("<html><body>Not found</body></html>");
                context.Response.StatusCode = found ? 200 : 404;
                context.Response.ContentType = "text/html; charset=utf-8";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
            catch (Exception)
            {
                // The server stopped.
            }
        }

        public void Dispose()
        {
            _server.Close();
            DateTime deadline = DateTime.UtcNow.AddSeconds(10);
            while (LeftProcesses().Count > 0 && DateTime.UtcNow < deadline)
            {
                Thread.Sleep(200);
            }
            foreach (int pid in LeftProcesses())
            {
                try
                {
                    Process.GetProcessById(pid).Kill();
                }
                catch (Exception)
                {
                }
            }
            try
            {
                Directory.Delete(Root, true);
            }
            catch (Exception)
            {
            }
        }

        // The processes whose command line names the fixture's folder.
        private List<int> LeftProcesses()
        {
            List<int> pids = new List<int>();
            foreach (string dir in Directory.GetDirectories("/proc"))
            {
                int pid;
                if (!int.TryParse(Path.GetFileName(dir), out pid))
                {
                    continue;
                }
                try
                {
                    if (File.ReadAllText(Path.Combine(dir, "cmdline")).Contains(Root))
                    {
                        pids.Add(pid);
                    }
                }
                catch (Exception)
                {
                }
            }
            return pids;
        }
    }
}
