using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace Tests.Shared
{
    // The command-line runner (ArtOfTest.Runner.exe beside the tests) as a process under Mono.
    public static class RunnerProcess
    {
        // The runner with the arguments, its output redirected and backslashes in its paths mapped.
        public static ProcessStartInfo StartInfo(params string[] args)
        {
            ProcessStartInfo info = new ProcessStartInfo("mono",
                "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ArtOfTest.Runner.exe") + "\" " + string.Join(" ", Array.ConvertAll(args, a => "\"" + a + "\"")));
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            return info;
        }

        // Runs it to its end: its exit code and what it wrote.
        public static int Run(ProcessStartInfo info, out string output)
        {
            using (Process runner = Process.Start(info))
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
    }
}
