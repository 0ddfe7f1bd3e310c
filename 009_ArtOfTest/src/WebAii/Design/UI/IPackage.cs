/*
 * Declares three internal contracts that connect a test editor to an IDE package. IVSPkg creates
 * the test viewer container and the toolbar. The toolbar is registered with an editor control and
 * a test. The editor control adds references, opens projects and generates code one way.
 */
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.UI
{
    internal interface IDevToolbar
    {
        VsToolStrip VsToolStrip { get; }

        void InitData();

        void Register( ITestEditorControl testEditorControl, IWebAiiTest webAiiTest );
    }

    internal interface ITestEditorControl
    {
        bool AddReference(object project, string reference);

        ITestViewerContainer TestViewerContainer { get; }
        object GetProject(string fullPathToProjFile);

        IUIProject IUIProject { get; }

        void OneWayCodeGen(ArtOfTest.Common.Design.CodeGeneration.CodeGenerationLanguage lang, ArtOfTest.Common.Design.ProjectModel.UnitTestType type, System.CodeDom.CodeMemberMethod method);
    }

    internal interface IVSPkg
    {
        ITestViewerContainer CreateTestViewerContainer();
        IDevToolbar CreateDevToolbar(ITestEditorControl testEditorControl, IWebAiiTest webAiiTest);
    }
}
