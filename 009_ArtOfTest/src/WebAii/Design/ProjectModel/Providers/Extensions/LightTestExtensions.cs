/*
 * Gives a LightTest, a TestBase or a LightFolder access to project data: file paths, cached tests,
 * dirty flags, element descriptors, and whether the test assembly needs rebuilding. Lookups go
 * through LightProvider or ElementsProvider. These resolve a provider on every access, from the
 * static ScopedContainer when no Orchestrator is current or the SKU is Standalone, and otherwise
 * from the current project's scope keyed by its VS project path. In the first case ScopedContainer
 * must already be set. NeedToCompile and its recursive helper read the current Orchestrator's
 * project directly and compare file write times.
 */
using Autofac;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ArtOfTest.Common.Design;

namespace ArtOfTest.WebAii.Design.ProjectModel.Providers.Extensions
{
    public static class LightTestExtensions
    {
        internal static ILifetimeScope ScopedContainer { get; set; }

        public static string GetTestResxPath(this LightTest lightTest)
        {
            return LightProvider.GetTestResxPath(lightTest);
        }

        public static string GetTestImageStorePath(this LightTest lightTest)
        {
            return LightProvider.GetTestImageStorePath(lightTest);
        }

        public static bool ExistsCodeBehindFile(this LightTest lightTest)
        {
            return File.Exists(GetCodeBehindPath(lightTest));
        }

        public static string GetCodeBehindPath(this LightTest lightTest)
        {
            return LightProvider.GetCodeBehindPath(lightTest);
        }

        private static LightTestsProvider LightProvider
        {
            get
            {
                if (Orchestrator.Current == null || Orchestrator.Current.SKU == DesignSKU.Standalone)
                    return ScopedContainer.Resolve<LightTestsProvider>();

                var projFile = Orchestrator.Current.Project.VsProjectPath;

                return Orchestrator.Current.UIProject.GetProjectScope(projFile)
                                   .ResolveKeyed<LightTestsProvider>(projFile);
            }
        }
				
        private static ElementsProvider ElementsProvider
        {
            get
            {
                if (Orchestrator.Current == null || Orchestrator.Current.SKU == DesignSKU.Standalone)
                    return ScopedContainer.Resolve<ElementsProvider>();

                var projFile = Orchestrator.Current.Project.VsProjectPath;

                return Orchestrator.Current.UIProject.GetProjectScope(projFile)
                                   .ResolveKeyed<ElementsProvider>(projFile);
            }
        }

        public static LightTest GetLightTestByTest(this Common.Design.ProjectModel.TestBase test)
        {
            // Only cached tests are searched, matching Id against the test's UniqueId; a test not
            // in the cache yields null.
            return LightProvider.CachedTests.FirstOrDefault(lt => lt.Id == test.UniqueId);
        }

        public static bool IsTestDirty(this Common.Design.ProjectModel.TestBase test)
        {
            var lightTest = LightProvider.CachedTests.FirstOrDefault(lt => lt.Id == test.UniqueId);
            if (lightTest == null)
                return false;
            return lightTest.IsDirty;
        }

        /// <summary>
        /// Marks the test changed and its light test dirty, so the project's Save All writes it.
        /// </summary>
        public static void SetTestDirty(this Common.Design.ProjectModel.TestBase test)
        {
            // The change notification is raised even when no cached light test matches; in that
            // case no dirty flag is set.
            test.OnTestChanged();
            var lightTest = test.GetLightTestByTest();
            if (lightTest != null)
                lightTest.IsDirty = true;
        }


        /// <summary>
        /// Collects tests depth-first in child order. For children A, then folder F holding B and
        /// C, then D, the result is A, B, C, D. Children that are neither tests nor folders are
        /// skipped.
        /// </summary>
        public static IList<LightTest> GetLightTestFromFolder(this LightFolder folder)
        {
            var testList = new List<LightTest>();

            foreach (var item in folder.Children)
            {
                if (item is LightTest)
                    testList.Add(item as LightTest);
                else if (item is LightFolder)
                    GetLightTestFromFolderRecursive(item as LightFolder, testList);
            }

            return testList;
        }

        public static T ExtractTestProperty<T>(this LightTest lightTest, params string[] jsonPropertyPath)
        {
            return LightProvider.ExtractTestProperty<T>(lightTest, jsonPropertyPath);
        }

        private static void GetLightTestFromFolderRecursive(LightFolder folder, IList<LightTest> retList)
        {
            foreach (var item in folder.Children)
            {
                if (item is LightTest)
                    retList.Add(item as LightTest);
                else if (item is LightFolder)
                    GetLightTestFromFolderRecursive(item as LightFolder, retList);
            }
        }

        public static bool NeedToCompile(this LightTest lightTest, string binPath = "")
        {
            var Project = Orchestrator.Current.Project;

            if (string.IsNullOrEmpty(binPath))
            {
                // With no bin path given, the path is built from the project folder and the
                // configured output folder. When that setting is null, it falls back to the UI
                // project's output folder for this test's path, then appends the assembly name
                // plus .dll. For output folder bin\Debug and assembly Tests, this gives the
                // project folder plus bin\Debug\Tests.dll.
                binPath = Path.Combine(Project.GetProjectFolder(), Project.UserSettings.OutputFolder ?? Orchestrator.Current.UIProject.GetOutputFolder(Path.Combine(Project.GetProjectFolder(), lightTest.Path)));
                binPath = Path.Combine(binPath, Project.UserSettings.AssemblyName + ".dll");
            }

            if (lightTest.HasCodeBehind)
            {
                // File.GetLastWriteTime returns a very early default time for a missing file, so
                // with no built assembly any code file counts as newer. The comparison is
                // greater-or-equal, so a file written at the same time as the assembly also forces
                // a compile.
                var binDate = File.GetLastWriteTime(binPath);

                return Project.GetCodeFiles(true).Any(file => File.GetLastWriteTime(file) >= binDate);
            }
            else
            {
                // Without code behind of its own, the test needs compiling only when some
                // test-as-step reachable from it has code behind; otherwise false is returned
                // whatever the file times.
                var binDate = File.GetLastWriteTime(binPath);

                // do recursive check on any extracted tests in this test.
                if (CheckChildTestsForCodeBehindRecursive(lightTest.Path))
                {
                    return Project.GetCodeFiles(true).Any(file => File.GetLastWriteTime(file) >= binDate);
                }
            }

            return false;
        }

        /// <summary>
        /// Recursively called until either a TestAsStep with codeBehind is encountered or there are no extracted tests in extracted tests
        /// </summary>
        /// <param name="testPath"></param>
        /// <returns></returns>
        private static bool CheckChildTestsForCodeBehindRecursive(string testPath)
        {
            // Paths are compared case-insensitively by lowering both sides. All direct references
            // are checked for code behind before any is descended into, and references whose test
            // cannot be found are skipped.
            var extracteds = Orchestrator.Current.Project.DataManager.LightProject.TestAsStepReferences
                                         .Where(r =>
                                                r.ExtractedFrom.ToLower() == testPath.ToLower());

            List<LightTest> referencedTests = new List<LightTest>();

            foreach (var tRef in extracteds)
            {
                // GetReferencedTest resolves through LightTestAsStepExtensions and its own static
                // container, not through this class's providers.
                var rt = tRef.GetReferencedTest();

                if (rt != null)
                {
                    if (rt.HasCodeBehind) return true;

                    referencedTests.Add(rt);
                }
            }

            foreach (var t in referencedTests)
            {
                if (CheckChildTestsForCodeBehindRecursive(t.Path)) return true;
            }

            return false;
        }

        public static List<Common.Design.Extensibility.Descriptors.ElementDescriptor> GetElementDescriptors(this LightTest lightTest)
        {
            List<Common.Design.Extensibility.Descriptors.ElementDescriptor> list = new List<Common.Design.Extensibility.Descriptors.ElementDescriptor>();

            // The provider's descriptor-to-path map is copied first, so the loop enumerates a
            // snapshot rather than the live dictionary. A descriptor is kept when its mapped path
            // equals the test's path exactly, case included.
            var copyDir = new Dictionary<Common.Design.Extensibility.Descriptors.ElementDescriptor, string>(ElementsProvider.CachedDescriptors);

            foreach (var ed in copyDir.Keys)
            {
                if (copyDir[ed] == lightTest.Path)
                {
                    list.Add(ed);
                }
            }

            return list;
        }
    }
}
