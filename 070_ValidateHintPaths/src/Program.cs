/*
 * Finds every .csproj under the given directory, evaluates it with MSBuild, and checks the
 * Reference items whose include contains a fixed substring. Such a reference fails if it has no
 * HintPath or if its raw HintPath does not match the user's regex, ignoring case. Failures are
 * grouped by project file and written to the output file; when there are none, only a message is
 * printed. The shared static options must be parsed and resolved in Main before any check reads
 * the regex.
 */
using CommandLine;
using Microsoft.Build.Evaluation;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace ValidateHintPaths
{
    class Program
    {
        /// <summary>
        /// Filled in by the parser in Main and read later by ConvertToAssemblyReference.
        /// </summary>
        private static Options options = new Options();

        private const int ErrorCode = 1;
        
        private const string ProjectPatternString = "*.csproj";

        static void Main(string[] args)
        {
            var result = Parser.Default.ParseArguments(args, options);

            if (!result)
            {
                Environment.Exit(Program.ErrorCode);
            }
            options.InitializePaths();
            if (options.Verbose)
            {
                PrintInfo();
            }

            // AllDirectories makes the search recurse into every subfolder.
            var projectPaths = Directory.GetFiles(options.Directory, Program.ProjectPatternString, SearchOption.AllDirectories);

            var assemblyReferences = new List<AssemblyReference>();

            foreach (var projectPath in projectPaths)
            {
                var hintPaths = Program.GetBrokenHintPaths(projectPath);
                assemblyReferences.AddRange(hintPaths);
            }

            var directory = Path.GetDirectoryName(options.File);

            // The folder is created before the results are known, so it exists even when no report
            // is written.
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            var output = FormatPretty(assemblyReferences);
            
            // The output is empty only when there are no broken references, because each group
            // adds at least its project line.
            if (string.IsNullOrEmpty(output))
            {
                Console.WriteLine("No problems found!");
                return;
            }
            File.WriteAllText(options.File, output);
            Console.WriteLine("Successfully wrote errors to: " + options.File);
        }

        private static void PrintInfo()
        {
            Console.WriteLine("Directory: {0}", options.Directory);
            Console.WriteLine("File:      {0}", options.File);
            Console.WriteLine("Regex:     {0}", options.Regex);
        }

        private static string FormatPretty(IEnumerable<AssemblyReference> assemblyReferences)
        {
            var sb = new StringBuilder();            
            // Projects appear in the order they are first seen; for example, two failures in A and
            // one in B give line A, two indented lines, then line B.
            var projects = assemblyReferences.GroupBy(r => r.ProjectFileName);
            foreach (var project in projects)
            {
                sb.AppendLine(project.Key);
                foreach (var reference in project)
                {
                    sb.AppendFormat("  - {0} -> {1}", reference.Comment, reference.AssemblyReferenceLine);
                    sb.AppendLine();
                }
            }
            return sb.ToString();
        }

        private static AssemblyReference ConvertToAssemblyReference(ProjectItem reference)
        {
            var projectFileName = reference.Project.FullPath;
            var assemblyReferenceLine = reference.EvaluatedInclude;
            string comment = string.Empty;
            
            // The raw, unevaluated HintPath is checked, so $(...) properties are matched as they
            // are written and are not expanded.
            if (reference.HasMetadata("HintPath"))
            {
                var hintPath = reference.GetMetadata("HintPath").UnevaluatedValue;                
                assemblyReferenceLine = hintPath;
                // The regex can match anywhere in the path unless the pattern anchors itself; for
                // example, "packages" matches "..\packages\x.dll".
                if (!Regex.Match(hintPath, options.Regex, RegexOptions.IgnoreCase).Success)
                {
                    comment = "Incorrect HintPath!";
                }                
            }
            else
            {
                comment = "Missing HintPath!";
            }

            // An empty comment marks a reference that passed.
            return new AssemblyReference(projectFileName, assemblyReferenceLine, comment);
        }

        private static AssemblyReference[] ProcessReferences(IEnumerable<ProjectItem> references)
        {
            var assemblyReferences = new List<AssemblyReference>(); 

            foreach (var reference in references)
            {
                var ar = Program.ConvertToAssemblyReference(reference);
                assemblyReferences.Add(ar);
            }
            return assemblyReferences.ToArray();            
        }

        private static AssemblyReference[] GetBrokenHintPaths(string projectPath)
        {
            var proj = new Project(projectPath);
            var refs = proj.GetItems("Reference");
            var telerikReferences = refs.Where(r => r.EvaluatedInclude.Contains("Telerik"));
            var assemblyReferences = Program.ProcessReferences(telerikReferences);
            // Only references with a failure note are returned, so passing ones never reach the
            // report.
            var brokenReferences = assemblyReferences.Where(r => r.IsBroken());
            return brokenReferences.ToArray();
        }
    }
}
