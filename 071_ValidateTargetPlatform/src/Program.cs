/*
 * Finds every *.csproj under the given directory and loads each one with MSBuild. It then checks
 * that some property group's condition names the requested "Configuration|Platform" pair. For
 * projects that are not Silverlight, it also checks that the group's PlatformTarget equals the
 * platform. Failing projects are grouped under their error message and written to the output file.
 * When nothing fails, only a console message is printed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Build.Construction;
using Microsoft.Build.Evaluation;

namespace ValidateTargetPlatform
{
    internal class Program
    {
        private const int ErrorCode = 1;
        private const string ProjectPatternString = "*.csproj";
        private const string PlatformTargetString = "PlatformTarget";
        private const string SilverlightApplicationPropertyString = "SilverlightApplication";
        private const string SilverlightApplicationListPropertyString = "SilverlightApplicationList";
        private const string ConfigurationPlatformFormatString = "{0}|{1}";
        private static Options options = new Options();

        private static void Main(string[] args)
        {
            // Returns false on missing or invalid required options. The process then exits with
            // code 1 before any scanning happens.
            var result = CommandLine.Parser.Default.ParseArguments(args, options);
            if(!result)
            {
                Environment.Exit(ErrorCode);
            }

            options.InitializePaths();

            var projectFiles = System.IO.Directory.GetFiles(options.Directory, ProjectPatternString, System.IO.SearchOption.AllDirectories);
            // Only projects with a non-empty Error are kept. So the IsBroken check in FormatPretty
            // holds for every item it receives.
            var projects = ProcessProjects(projectFiles, options.Configuration, options.Platform).Where(p=> !string.IsNullOrEmpty(p.Error)).ToArray();
            var contents = FormatPretty(projects);

            WriteToFile(options.OutFile, contents);
        }

        private static void PrintUsage()
        {
            Console.WriteLine("Usage: ");
            Console.WriteLine("  <Directory to search> <Results file> <Configuration to match> <Platform to match>");
        }

        private static string FormatPretty(IEnumerable<ProjectInfo> projects)
        {
            var result = new StringBuilder();

            // The grouping key is the whole message, which embeds the actual PlatformTarget.
            // Projects set to 'AnyCPU' and to 'x64' therefore land under separate headings. A
            // missing PlatformTarget formats as '' and gets its own heading.
            var errors = projects.GroupBy(p => p.Error);
            foreach (var error in errors)
            {
                result.AppendLine(error.Key);
                foreach (var projectInfo in error)
                {
                    if(projectInfo.IsBroken())
                    {
                        result.AppendFormat("  - {0}", projectInfo.ProjectFileName);
                        result.AppendLine();
                    }
                }
            }

            return result.ToString();
        }

        private static void WriteToFile(string path, string content)
        {
            // With no failures the content is empty. The output file is then neither created nor
            // overwritten.
            if(string.IsNullOrEmpty(content))
            {
                Console.WriteLine("No problems found!");
                return;
            }

            var directory = System.IO.Path.GetDirectoryName(path);

            if(!System.IO.Directory.Exists(directory))
            {
                System.IO.Directory.CreateDirectory(directory);
            }

            System.IO.File.WriteAllText(path, content);

            Console.WriteLine("Successfully wrote errors to: " + path);
        }

        private static bool IsSilverlightProject(Project project)
        {
            // MSBuild's evaluated GetPropertyValue returns an empty string for an undefined
            // property, so ToLower has a value to work on. The match is case-insensitive, so
            // "True" counts.
            var hasSilverlightApplicationProperty = project.GetPropertyValue(SilverlightApplicationPropertyString).ToLower() == "true";
            var hasSilverlightApplicationListProperty = !string.IsNullOrEmpty(project.GetPropertyValue(SilverlightApplicationListPropertyString));

            return hasSilverlightApplicationProperty || hasSilverlightApplicationListProperty;
        }

        private static ProjectPropertyGroupElement GetPropertyGroupForConfigurationPlatform(Project project, string configuration, string platform)
        {
            var configurationPlatformString = string.Format(ConfigurationPlatformFormatString, configuration, platform);
            // Matches by plain substring on the raw, unevaluated Condition text. For example,
            // "Release|x86" is found inside " '$(Configuration)|$(Platform)' == 'Release|x86' ".
            // Only the first matching group is used, and null is returned when none matches.
            var propertyGroup = project.Xml.PropertyGroups.Where(pg => pg.Condition.Contains(configurationPlatformString)).FirstOrDefault();

            return propertyGroup;
        }

        private static string GetPropertyValue(ProjectPropertyGroupElement propertyGroup, string propertyName)
        {
            // Reads the raw XML value of the first property with that name in this one group. It
            // returns null if the group does not set it.
            var platformTarget = propertyGroup.Properties.Where(p=> p.Name == propertyName).Select(p=> p.Value).FirstOrDefault();

            return platformTarget;
        }

        private static ProjectInfo ProcessProject(Project project, string configuration, string platform)
        {
            var configurationPlatformString = string.Format(ConfigurationPlatformFormatString, configuration, platform);
            var result = new ProjectInfo(project.FullPath, IsSilverlightProject(project))
            {
                Error = null
            };

            var propertyGroup = GetPropertyGroupForConfigurationPlatform(project, configuration, platform);
            if(propertyGroup == null)
            {
                result.Error = string.Format(@"No matching configuration exists: '{0}'!", configurationPlatformString);
                return result;
            }

            // Silverlight projects only need the matching property group. Their PlatformTarget is
            // not compared.
            if(!result.IsSilverlightProject)
            {
                var platformTarget = GetPropertyValue(propertyGroup, PlatformTargetString);
                // Ordinal, case-sensitive comparison: "X86" fails against "x86", and so does a
                // missing (null) value.
                if(platformTarget != platform)
                {
                    result.Error = string.Format(@"TargetPlatform is '{0}', instead of '{1}' for '{2}' configuration!", platformTarget, platform, configurationPlatformString);
                    return result;
                }
            }


            return result;
        }

        private static ProjectInfo[] ProcessProjects(string[] projects, string configuration, string platform)
        {
            var results = new List<ProjectInfo>();

            foreach(var p in projects)
            {
                var project = new Project(p);
                var result = ProcessProject(project, configuration, platform);
                // Unloads the project from its collection once checked, so evaluated projects are
                // not kept through the rest of the loop.
                project.ProjectCollection.UnloadProject(project);

                results.Add(result);
            }

            return results.ToArray();
        }

    }
}
