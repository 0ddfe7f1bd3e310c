using System;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;

using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design.ProjectModel.BackwardsCompatibility;

namespace ArtOfTest.WebAii.Design.ProjectModel
{
    /// <summary>
    /// Reads and writes test files (.tstest): the test as JSON (older XML files are still read), its code-behind
    /// file beside it.
    /// </summary>
    public static class TestFileHandler
    {
        public static TestBase LoadFromDisk(string path, out FileOpenResult result)
        {
            return LoadFromDisk(path, false, out result);
        }

        /// <summary>
        /// Reads the test; a file that is missing or that no format reads gives null and FileOpenResult.Error.
        /// An older test file (XML) is read through the test's data contract.
        /// </summary>
        public static TestBase LoadFromDisk(string path, bool autoLoadTypes, out FileOpenResult result)
        {
            try
            {
                TestBase test = IsXml(path) ? LoadFromXml(path) : new FileHandler<TestBase>().LoadFromDisk(path, autoLoadTypes);
                result = test == null ? FileOpenResult.Error : FileOpenResult.DeserializationCompleted;
                return test;
            }
            catch (Exception ex)
            {
                TraceInfo.TestStudio.ReportException(ex);
                result = FileOpenResult.Error;
                return null;
            }
        }

        /// <summary>
        /// Whether the file's first character past white space opens an XML element; only that much is read, as the
        /// JSON reader reads the whole file after it.
        /// </summary>
        private static bool IsXml(string path)
        {
            using (StreamReader reader = File.OpenText(path))
            {
                while (char.IsWhiteSpace((char)reader.Peek()))
                    reader.Read();
                return reader.Peek() == '<';
            }
        }

        /// <summary>
        /// An older test file: the test's data contract written as XML (FileHandler reads only JSON tests); a 1.0.0
        /// (2009.2) file goes through TestSurrogate, as UserSettingsLoader reads the settings of that version (its elements'
        /// FindParamElement values hold a FindParam, a [Serializable] type that the loaded data contracts don't name); a 2.0.0
        /// (2012.1) file is read as its own contract and made a Test from it.
        /// </summary>
        private static TestBase LoadFromXml(string path)
        {
            Loader.IndexLoadedAssemblies();
            using (XmlReader reader = XmlReader.Create(path))
            {
                if (reader.IsStartElement("WebAiiTest", "http://artoftest.com/schemas/WebAiiDesignCanvas/2.0.0"))
                    return new Test((BackwardsCompatibleTestData_2012_1)new DataContractSerializer(typeof(BackwardsCompatibleTestData_2012_1), Loader.LoadedTypes).ReadObject(reader));
                DataContractSerializer serializer = reader.IsStartElement("WebAiiTest", "http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0")
                    ? new DataContractSerializer(typeof(Test), System.Linq.Enumerable.Concat(Loader.LoadedTypes, new[] { typeof(ArtOfTest.WebAii.ObjectModel.FindParam) }), int.MaxValue, false, false, new TestSurrogate())
                    : new DataContractSerializer(typeof(Test), Loader.LoadedTypes);
                return (TestBase)serializer.ReadObject(reader);
            }
        }

        /// <summary>
        /// Saves the test to its place in the project; warning tells why it was not saved.
        /// </summary>
        public static bool SaveToDisk(TestBase test, out string warning, Project project)
        {
            string fullPath = test.GetFullPath(project);
            warning = null;
            if (File.Exists(fullPath) && (File.GetAttributes(fullPath) & FileAttributes.ReadOnly) != 0)
            {
                warning = string.Format("The test file '{0}' is read-only.", fullPath);
                return false;
            }
            string savePath;
            return SaveToDisk(test, out savePath, fullPath, test.TestType == TestType.Load);
        }

        /// <summary>
        /// Saves the test to the given path, its resources first (a load test keeps them apart and clears
        /// them from the test); savePath is the written file, or null when the save failed.
        /// </summary>
        public static bool SaveToDisk(TestBase test, out string savePath, string path, bool clearResources)
        {
            test.SaveResources(clearResources);
            string folder = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            savePath = new FileHandler<TestBase>().SaveToDisk(path, test);
            return savePath != null;
        }

        /// <summary>
        /// Deletes the test file and its code-behind file; errors lists what could not be deleted.
        /// </summary>
        public static bool DeleteTestFilesFromDisk(LightTest test, out string errors, Project project)
        {
            errors = string.Empty;
            string folder = project.ProjectFullPath;
            var files = new System.Collections.Generic.List<string> { Path.Combine(folder, test.RelativePath) };
            if (test.HasCodeBehind && test.LightCodeFile != null)
            {
                files.Add(Path.Combine(folder, test.LightCodeFile.RelativePath));
            }
            foreach (string file in files)
            {
                try
                {
                    if (File.Exists(file))
                    {
                        File.Delete(file);
                    }
                }
                catch (Exception ex)
                {
                    errors += string.Format("{0}: {1}{2}", file, ex.Message, Environment.NewLine);
                }
            }
            return errors.Length == 0;
        }
    }
}
