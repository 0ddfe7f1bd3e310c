using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace ArtOfTest.Common.Tests
{
    // Job: trace logging to a file. With the log file enabled and its path set through TraceInfo's
    // settings, a line written in a category is appended to that file.
    public class TraceLogTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "tracelog-" + Guid.NewGuid().ToString("N"));
        private readonly string _file;

        public TraceLogTests()
        {
            _file = Path.Combine(_folder, TraceInfo.TRACE_LOG_FILE_NAME);
            TraceInfo.TraceLogFilePath = _file;
            TraceInfo.TraceLogFileEnabled = true;
        }

        public void Dispose()
        {
            TraceInfo.TraceLogFileEnabled = false;
            TraceInfo.TraceLogFilePath = null;
            if (Directory.Exists(_folder))
                Directory.Delete(_folder, true);
        }

        [Fact]
        public void Line_written_in_a_category_is_appended_to_the_log_file()
        {
            TraceInfo.Execution.WriteLine("Step {0} passed", 3);

            string text = File.ReadAllText(_file);
            string identification = string.Format("({0}:{1})", Process.GetCurrentProcess().Id, Thread.CurrentThread.ManagedThreadId);
            Assert.Contains(identification + ",Execution] TraceLogTests.Line_written_in_a_category_is_appended_to_the_log_file() : Step 3 passed", text);
        }

        public enum KeptOut { CategoryDisabled, LogFileDisabled, CategoryOmitted }

        [Theory]
        [InlineData(KeptOut.CategoryDisabled)]
        [InlineData(KeptOut.LogFileDisabled)]
        [InlineData(KeptOut.CategoryOmitted)]
        public void Line_is_kept_out_of_the_file_while(KeptOut how)
        {
            switch (how)
            {
                case KeptOut.CategoryDisabled: TraceInfo.Temporary.Enabled = false; break;
                case KeptOut.LogFileDisabled: TraceInfo.TraceLogFileEnabled = false; break;
                case KeptOut.CategoryOmitted: TraceInfo.TraceLogFileOmittedCategories.Add("Temporary"); break;
            }
            TraceInfo.Temporary.WriteLine("kept out");

            TraceInfo.Temporary.Enabled = true;
            TraceInfo.TraceLogFileEnabled = true;
            TraceInfo.TraceLogFileOmittedCategories.Remove("Temporary");
            TraceInfo.Temporary.WriteLine("let through");

            string text = File.ReadAllText(_file);
            Assert.DoesNotContain("kept out", text);
            Assert.Contains(",Temporary] TraceLogTests.Line_is_kept_out_of_the_file_while() : let through", text);
        }

        [Fact]
        public void Without_a_path_set_the_log_file_is_in_the_temp_folder()
        {
            TraceInfo.TraceLogFilePath = null;

            Assert.Equal(Path.Combine(Path.GetTempPath(), TraceInfo.TRACE_LOG_FILE_NAME), TraceInfo.TraceLogFilePath);
        }
    }
}
