using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.ProjectModel.Providers;
using Autofac;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// A project that holds a test in the older format (the test's data contract as XML): loading the project asks for
    /// the test's conversion, the upgrader rewrites it as JSON in place, and the test loads.
    /// </summary>
    [Collection("Orchestrator.Current")]
    public class OlderTestConversionTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "OlderTestConversion_" + Guid.NewGuid().ToString("N"));
        private readonly Orchestrator _previous = Orchestrator.Current;

        public OlderTestConversionTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Orchestrator.Current = _previous;
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void ProjectLoad_ConvertsAnOlderTestToJsonAndLoadsIt()
        {
            string testPath = Path.Combine(_folder, "Login.tstest");
            Test older = new Test("Login", "Login.tstest") { Description = "Signs in" };
            older.Steps.Add(new AutomationStep(new ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors.NavigateToActionDescriptor("/login.html"), "Open the login page", older));
            using (XmlWriter writer = XmlWriter.Create(testPath))
                new DataContractSerializer(typeof(Test), new[] { typeof(AutomationStep), typeof(ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors.NavigateToActionDescriptor) }).WriteObject(writer, older);

            LightTest light = LoadProject(testPath);

            Assert.Equal(new[] { "Login", "Signs in" }, new[] { light.FriendlyName, light.Description });
            FileOpenResult result;
            Test loaded = (Test)TestFileHandler.LoadFromDisk(testPath, out result);
            Assert.Equal(older.UniqueId, loaded.UniqueId);
            var step = (AutomationStep)loaded.Steps.Single();
            Assert.Equal("/login.html", ((ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors.NavigateToActionDescriptor)step.AutoStep).NavigateUrl);
            Assert.Same(loaded, step.OwnerTest);
        }

        [Fact]
        public void ProjectLoad_Converts2012_1Test()
        {
            string testPath = Path.Combine(_folder, "Login.tstest");
            var older = new ArtOfTest.WebAii.Design.ProjectModel.BackwardsCompatibility.BackwardsCompatibleTestData_2012_1
            {
                Name = "Login",
                Path = "Login.tstest",
                Description = "Signs in",
                UniqueId = Guid.NewGuid(),
                ReuseAppWindow = 3,
            };
            using (XmlWriter writer = XmlWriter.Create(testPath))
                new DataContractSerializer(older.GetType()).WriteObject(writer, older);

            Assert.Equal("Login", LoadProject(testPath).FriendlyName);
            FileOpenResult result;
            Test loaded = (Test)TestFileHandler.LoadFromDisk(testPath, out result);
            Assert.Equal(new object[] { "Login", older.UniqueId, 3 }, new object[] { loaded.Name, loaded.UniqueId, loaded.ReuseAppWindow });
        }

        /// <summary>
        /// A 2009.2 (1.0.0) test with steps: TestSurrogate reads each step's 1.0.0 contract as an AutomationStep, and
        /// the click step's 1.0.0 element (its FindInfo a FindParamElement) as an element with its find expression.
        /// </summary>
        [Fact]
        public void ProjectLoad_Converts2009_2TestWithItsStep()
        {
            Loader.LoadTranslatorGroups(true); // the element's control type resolves as in the IDE once it started
            string testPath = Path.Combine(_folder, "Login.tstest");
            var older = new ArtOfTest.WebAii.Design.ProjectModel.BackwardsCompatibility.BackwardsCompatibleTestData { Name = "Login", Path = "Login.tstest", Description = "Signs in" };
            var click = new ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors.ClickActionDescriptor();
            click.ElementDescriptors["target"] = new ArtOfTest.Common.Design.Extensibility.Descriptors.ElementDescriptor();
            older.Steps = new ArtOfTest.Common.Design.ProjectModel.AutomationStepList { new AutomationStep(new ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors.NavigateToActionDescriptor("/login.html"), "Open the login page", null), new AutomationStep(click, "Click SubmitButton", null) };
            older.IndependentDescriptors = new System.Collections.Generic.List<ArtOfTest.Common.Design.Extensibility.Descriptors.ElementDescriptor>();
            var submit = new ArtOfTest.WebAii.Design.ProjectModel.Elements.FindParamElement(Guid.NewGuid(), "SubmitButton", -1, null) { FindParam = new ArtOfTest.WebAii.ObjectModel.FindParam("id=submit") };
            var writerSurrogate = new OlderStepWriter { Elements = { ["target"] = new ArtOfTest.WebAii.Design.ProjectModel.BackwardsCompatibility.BackwardsCompatibleElementDescriptorData { Name = "SubmitButton", FindInfo = submit, HtmlControlType = typeof(object).FullName } } };
            using (XmlWriter writer = XmlWriter.Create(testPath))
                new DataContractSerializer(older.GetType(), new[] { typeof(ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors.NavigateToActionDescriptor), click.GetType(), typeof(ArtOfTest.WebAii.ObjectModel.FindParam) }, int.MaxValue, false, false, writerSurrogate).WriteObject(writer, older);

            Assert.Equal("Login", LoadProject(testPath).FriendlyName);
            FileOpenResult result;
            Test loaded = (Test)TestFileHandler.LoadFromDisk(testPath, out result);
            var step = (AutomationStep)loaded.Steps.First();
            Assert.Equal(new object[] { "Signs in", "Open the login page", "/login.html" }, new object[] { loaded.Description, step.Description, ((ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors.NavigateToActionDescriptor)step.AutoStep).NavigateUrl });
            Assert.Same(loaded, step.OwnerTest);
            var element = ((AutomationStep)loaded.Steps.Last()).AutoStep.ElementDescriptors["target"];
            var expression = element.FindExpressionInfo.FindExpressions.Single();
            Assert.Equal(new object[] { "SubmitButton", ArtOfTest.Common.TechnologyType.Html, ArtOfTest.WebAii.ObjectModel.FindParamExtension.ToExpression(new ArtOfTest.WebAii.ObjectModel.FindParam("id=submit")).StringRepresentation }, new object[] { element.FindExpressionInfo.FriendlyName, expression.Key, expression.Value.StringRepresentation });
        }

        /// <summary>
        /// Loads the project in the folder as the IDE makes a new one around the older test copied into it, and returns
        /// the test's light test; the test's file is JSON by then.
        /// </summary>
        private LightTest LoadProject(string testPath)
        {
            Orchestrator.Current = null;
            var builder = new ContainerBuilder();
            builder.RegisterModule(new DesignModule(new StandaloneHost()));
            builder.RegisterType<DirectLightTestsProvider>().As<LightTestsProvider>().InstancePerLifetimeScope();
            using (IContainer container = builder.Build())
            using (ILifetimeScope scope = container.BeginLifetimeScope())
            {
                var files = new FileSystemProvider { AppContainer = scope };
                // The light tests load first; the elements then load in the background on a WPF dispatcher, which
                // Mono's WindowsBase doesn't implement.
                Assert.Throws<NotImplementedException>(() => files.CreateProject(_folder, string.Empty, string.Empty, ArtOfTest.Common.Design.CodeGeneration.CodeGenerationLanguage.NotSet));
                Assert.StartsWith("{", File.ReadAllText(testPath).TrimStart());
                return files.LightTestBaseProvider.CachedTests.Single();
            }
        }

        /// <summary>
        /// Writes the test's steps in their 1.0.0 (2009.2) contract, which TestSurrogate reads them by, and the element
        /// collections under it in the 1.0.0 element contract: a step's elements as given in Elements by target name.
        /// </summary>
        private class OlderStepWriter : IDataContractSurrogate
        {
            public System.Collections.Generic.Dictionary<string, ArtOfTest.WebAii.Design.ProjectModel.BackwardsCompatibility.BackwardsCompatibleElementDescriptorData> Elements { get; } = new System.Collections.Generic.Dictionary<string, ArtOfTest.WebAii.Design.ProjectModel.BackwardsCompatibility.BackwardsCompatibleElementDescriptorData>();

            public Type GetDataContractType(Type type) => new ArtOfTest.WebAii.Design.ProjectModel.BackwardsCompatibility.TestSurrogate().GetDataContractType(type);

            public object GetObjectToSerialize(object obj, Type targetType)
            {
                var step = obj as ArtOfTest.Common.Design.ProjectModel.AutomationStepBase;
                if (step != null)
                    return new ArtOfTest.Common.Design.ProjectModel.BackwardsCompatibility.BackwardsCompatibleAutomationStepData { Description = step.Description, Step = step.AutoStep, Enabled = step.Enabled, Order = step.Order, Id = step.Id };
                if (obj is System.Collections.Generic.Dictionary<string, ArtOfTest.Common.Design.Extensibility.Descriptors.ElementDescriptor>)
                    return ((System.Collections.Generic.Dictionary<string, ArtOfTest.Common.Design.Extensibility.Descriptors.ElementDescriptor>)obj).ToDictionary(e => e.Key, e => Elements[e.Key]);
                if (obj is System.Collections.Generic.List<ArtOfTest.Common.Design.Extensibility.Descriptors.ElementDescriptor>)
                    return new System.Collections.Generic.List<ArtOfTest.WebAii.Design.ProjectModel.BackwardsCompatibility.BackwardsCompatibleElementDescriptorData>();
                return obj;
            }

            public object GetDeserializedObject(object obj, Type targetType) => obj;
            public object GetCustomDataToExport(Type clrType, Type dataContractType) => null;
            public object GetCustomDataToExport(System.Reflection.MemberInfo memberInfo, Type dataContractType) => null;
            public void GetKnownCustomDataTypes(System.Collections.ObjectModel.Collection<Type> customDataTypes) { }
            public Type GetReferencedTypeOnImport(string typeName, string typeNamespace, object customData) => null;
            public System.CodeDom.CodeTypeDeclaration ProcessImportedType(System.CodeDom.CodeTypeDeclaration typeDeclaration, System.CodeDom.CodeCompileUnit compileUnit) => null;
        }

        /// <summary>
        /// Runs the provider's UI-thread work in place: the WPF dispatcher it names isn't in Mono's WindowsBase.
        /// </summary>
        internal class DirectLightTestsProvider : LightTestsProvider
        {
            public override void InvokeOnUIThread(Action action, bool wait = true)
            {
                action();
            }
        }
    }
}
