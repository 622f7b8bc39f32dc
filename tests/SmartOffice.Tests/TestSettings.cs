// The tests share machine-wide state (the Running Object Table, Mono's registry): run them one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace SmartOffice.Tests
{
    static class MonoProgram
    {
        /// <summary>out/&lt;program&gt; run under Mono as its own process; what it printed. Fails, not hangs, when it does not end within a minute.</summary>
        internal static string Run(string program, string args, string stillRunning)
        {
            string root = System.AppDomain.CurrentDomain.BaseDirectory;
            while (!System.IO.File.Exists(System.IO.Path.Combine(root, "out", program))) root = System.IO.Path.GetDirectoryName(root);
            var start = new System.Diagnostics.ProcessStartInfo("mono", program + " " + args)
                { UseShellExecute = false, RedirectStandardOutput = true, WorkingDirectory = System.IO.Path.Combine(root, "out") };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (var process = System.Diagnostics.Process.Start(start))
            {
                var output = process.StandardOutput.ReadToEndAsync();
                bool ended = process.WaitForExit(60000);
                if (!ended) process.Kill();
                Xunit.Assert.True(ended, stillRunning);
                return output.Result.Trim();
            }
        }
    }
}
