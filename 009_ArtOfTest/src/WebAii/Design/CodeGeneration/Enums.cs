using System.Windows.Forms;

namespace ArtOfTest.WebAii.Design.CodeGeneration
{
    /// <summary>
    /// Contains code generation language
    /// </summary>
    enum CodeGenerationLanguage
    {
        VisualBasic,
        CSharp
    }

    /// <summary>
    /// Defines the type of template to use when generating code
    /// </summary>
    enum CodeGenerationTestTemplateType
    {
        /// <summary>
        /// Each value selects the unit test framework shape of the generated test. GenericMethod
        /// emits a plain method.
        /// </summary>
        VisualStudioTeamTest,
        NUnit,
        GenericMethod
    }
}
