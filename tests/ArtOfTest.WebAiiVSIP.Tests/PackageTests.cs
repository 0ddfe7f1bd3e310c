using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAiiVSIP.CodeGeneration;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TestTools.Common;
using Microsoft.VisualStudio.TestTools.Exceptions;
using Microsoft.Win32;
using Xunit;

namespace ArtOfTest.WebAiiVSIP.Tests
{
    /// <summary>
    /// The older IDE's package as the IDE loads it: the element-class generator (the custom tool) writing the open
    /// project's elements as code, and the tip's licence check refusing to open a test for editing.
    /// </summary>
    public class PackageTests : IDisposable
    {
        private readonly Orchestrator previous = Orchestrator.Current;
        private readonly string folder = Path.Combine(Path.GetTempPath(), "WebAiiVSIP.Tests." + Guid.NewGuid().ToString("N"));
        // The IDE's setup key, which the package reads its edition from (the IDE's install writes it).
        private const string IdeSetupKey = @"SOFTWARE\Microsoft\VisualStudio\10.0\Setup\VS";
        private bool createdIdeSetupKey;

        public PackageTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Orchestrator.Current = previous;
            if (createdIdeSetupKey)
                Registry.LocalMachine.DeleteSubKeyTree(IdeSetupKey, false);
            Directory.Delete(folder, true);
        }

        // The IDE creates the package and, once it has sited it, calls its Initialize (which makes the orchestrator);
        // the siting itself needs the IDE's WPF dispatcher, which Mono lacks, so Initialize is called as the siting does.
        private WebAiiVSIP LoadPackage()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(IdeSetupKey))
            {
                createdIdeSetupKey = key == null;
            }
            if (createdIdeSetupKey)
                Registry.LocalMachine.CreateSubKey(IdeSetupKey).Close();
            WebAiiVSIP package = new WebAiiVSIP();
            typeof(WebAiiVSIP).GetMethod("Initialize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(package, null);
            return package;
        }

        [Fact]
        public void The_element_class_generator_writes_the_open_projects_elements_as_code()
        {
            WebAiiVSIP package = LoadPackage();
            Project project = new Project(folder);
            PageUri page = new PageUri(new Uri("http://127.0.0.1/login"), "Login");
            HtmlFindExpressionElement find = new HtmlFindExpressionElement(new HtmlFindExpression("id=user"), "UserName");
            project.Elements.Merge(new ElementDescriptor("UserName", page, null, null, find, typeof(HtmlInputText), string.Empty).GetBranch());
            package.Orchestrator.Project = project;

            // The IDE runs the custom tool on the file it is set on in the project's folder: the elements come from the
            // open project of that folder, the namespace from the IDE.
            string input = Path.Combine(folder, "Pages.xml");
            IntPtr[] output = new IntPtr[1];
            uint size;
            int hr = ((IVsSingleFileGenerator)new ElementClassGenerator()).Generate(input, string.Empty, "Shop.Tests", output, out size, null);
            byte[] bytes = new byte[size];
            Marshal.Copy(output[0], bytes, 0, (int)size);
            Marshal.FreeCoTaskMem(output[0]);
            // The generated file's bytes begin with their encoding's byte-order mark.
            string code = new StreamReader(new MemoryStream(bytes), true).ReadToEnd();

            Assert.Equal(0, hr);
            Assert.Contains("namespace Shop.Tests", code);
            Assert.Contains("public LoginPage Login", code);
            Assert.Contains("HtmlInputText UserName", code);
            Assert.Contains("\"id=user\"", code);
        }

        [Fact]
        public void The_tip_refuses_to_open_a_test_for_editing_without_a_licence()
        {
            // The loaded package's orchestrator is of the IDE's developer or testing edition, which may edit tests under
            // the licence check.
            LoadPackage();
            string test = Path.Combine(folder, "Login.tstest");

            InvalidTestObjectException refused = Assert.Throws<InvalidTestObjectException>(
                () => new WebAiiTestTip().Load(test, new ProjectData { ProjectName = "Shop" }, null));

            Assert.StartsWith("Test Studio license could not be validated.", refused.Message);
        }
    }
}
