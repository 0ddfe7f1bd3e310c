/*
 * Compares two directory trees and appends the differences to a log file: files on only one side,
 * folders on only one side, and same-named files whose text differs. Main parses the options,
 * makes the paths absolute and deletes any old log. CompareFolders then runs CompareFiles on the
 * two roots and on every folder whose relative path exists under both. Every log line goes through
 * WriteMessageToFile, which reopens the file in append mode for each message.
 */
using CommandLine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CompareDirectories
{
    class Program
    {
        /// <summary>
        /// Treats two paths as equal when their file names match ignoring case, whatever their
        /// folders. GetHashCode hashes that same name with the same rules, so Except groups
        /// matching files together.
        /// </summary>
        private class FileNameComparer : IEqualityComparer<string>
        {
            public bool Equals(string leftFile, string rightFile)
            {
                var leftFileName = Path.GetFileName(leftFile);
                var rightFileName = Path.GetFileName(rightFile);
                var match = string.Compare(leftFileName, rightFileName, StringComparison.InvariantCultureIgnoreCase);
                return match == 0;
            }

            public int GetHashCode(string file)
            {
                return StringComparer.InvariantCultureIgnoreCase.GetHashCode(Path.GetFileName(file));
            }
        }

        private const int ErrorCode = 1;
        private static Options options = new Options();

        /// <summary>
        /// Each call opens the log in append mode, creating it if absent, writes one line and
        /// closes it.
        /// </summary>
        public static void WriteMessageToFile(string logFile, string message)
        {
            using (var sw = new StreamWriter(logFile, true))
            {
                sw.WriteLine(message);
            }
        }

        public static bool DoesFilesContentMatch(string filepath1, string filepath2)
        {
            return File.ReadAllText(filepath1) == File.ReadAllText(filepath2);
        }

        public static void CompareFiles(string leftDirectory, string rightDirectory, string logFile)
        {
            var leftFiles = Directory.GetFiles(leftDirectory);
            var rightFiles = Directory.GetFiles(rightDirectory);
            var fileEqualityComparer = new FileNameComparer();
            // leftOnly is a lazy query. Any, the loop and the later Except each re-run it against
            // the arrays.
            var leftOnly = leftFiles.Except(rightFiles, fileEqualityComparer);
            if (leftOnly.Any())
                WriteMessageToFile(logFile, "Left Only Files:");
            foreach (var extra in leftOnly)
            {
                var message = extra;
                WriteMessageToFile(logFile, message);
            }
            var rightOnly = rightFiles.Except(leftFiles, fileEqualityComparer);
            if (rightOnly.Any())
                WriteMessageToFile(logFile, "Right Only Files:");
            foreach (var extra in rightOnly)
            {
                var message = extra;
                WriteMessageToFile(logFile, message);
            }

            // Files present on both sides are paired by name, as the listings need not be in the
            // same order.
            var leftInBoth = leftFiles.Except(leftOnly).ToArray();
            // For each shared left file, First picks the right file with the same name. This does
            // not throw, because every file kept here has a name match in rightFiles.
            var rightInBoth = leftInBoth.Select(l => rightFiles.First(r => fileEqualityComparer.Equals(l, r))).ToArray();
            // Makes the mismatch heading appear once, just before the first differing pair, and
            // not at all when every pair matches.
            bool bStartedMismatch = false;
            for (int i = 0; i < leftInBoth.Length; i++)
            {
                // Both files are read whole into memory and compared as text.
                var leftContent = File.ReadAllText(leftInBoth[i]);
                var rightContent = File.ReadAllText(rightInBoth[i]);
                if (leftContent != rightContent)
                {
                    if (!bStartedMismatch)
                    {
                        bStartedMismatch = true;
                        WriteMessageToFile(logFile, "Mismatch Between Files: ");
                    }
                    WriteMessageToFile(logFile, string.Format("\"{0}\" and \"{1}\"", leftInBoth[i], rightInBoth[i]));
                }
            }
        }

        public static void CompareFolders(string path1, string path2, string logFile)
        {
            // The roots' own files first, then every descendant folder.
            CompareFiles(path1, path2, logFile);
            // AllDirectories lists every descendant, so each nested folder is visited here without
            // recursion. CompareFiles looks only at the files directly inside the folder it is
            // given.
            var dirs1 = Directory.GetDirectories(path1, "*", SearchOption.AllDirectories);
            var dirs2 = Directory.GetDirectories(path2, "*", SearchOption.AllDirectories);

            // Relative paths let folders under different roots be matched. For example, C:\L\x\y
            // under root C:\L becomes x\y. Unlike file names, these are compared with
            // case-sensitive string equality.
            var normalizedDirs1 = dirs1.Select(d1 => FileSystemHelpers.MakeRelativePath(path1, d1));
            var normalizedDirs2 = dirs2.Select(d2 => FileSystemHelpers.MakeRelativePath(path2, d2));

            var extra1 = normalizedDirs1.Except(normalizedDirs2);
            var extra2 = normalizedDirs2.Except(normalizedDirs1);

            foreach (var e in extra1)
            {
                var message = e;
                WriteMessageToFile(logFile, string.Format("Left Only Folder: {0}{1}", message, Environment.NewLine));
            }
            foreach (var e in extra2)
            {
                var message = e;
                WriteMessageToFile(logFile, string.Format("Right only Folder: {0}{1}", message, Environment.NewLine));
            }

            // Folders present on one side only are reported but not entered, so the files inside
            // them are not listed.
            var same = normalizedDirs1.Intersect(normalizedDirs2);
            foreach (var s in same)
            {
                var message = s;
                // Rebuilds the absolute folder under each root from the shared relative path.
                var leftDirectory = Path.Combine(path1, message);
                var rightDirectory = Path.Combine(path2, message);
                CompareFiles(leftDirectory, rightDirectory, logFile);
            }
        }

        static void Main(string[] args)
        {
            // On a parse failure the process exits with code 1 before any file is touched.
            var isSuccess = CommandLine.Parser.Default.ParseArguments(args, options);
            if (!isSuccess)
                Environment.Exit(ErrorCode);

            options.InitializePaths();
            var path1 = options.Path1;
            var path2 = options.Path2;
            var logFile = options.LogFile;

            // Removed so that the append-only writes start a fresh log for this run.
            if (File.Exists(logFile))
            {
                File.Delete(logFile);
            }

            CompareFolders(path1, path2, logFile);
        }
    }
}
