using QuaneniaSoftware.SyntaxEditor;
using QuaneniaSoftware.SyntaxEditor.Addons.DotNet;

using ArtOfTest.WebAii.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.CodeGeneration
{
    using Language = ArtOfTest.Common.Design.CodeGeneration.CodeGenerationLanguage;

    /// <summary>
    /// The language of a project's code-behind files, as the project names it (CodeGenerationLanguage), as the
    /// code model names it (ProjectLanguage) and as the syntax editor parses it.
    /// </summary>
    internal class LanguageManager
    {
        public LanguageManager(Project project)
        {
            this.CodeGenerationLanguage = project.ProjectLanguage;
        }

        public LanguageManager(ProjectLanguage language)
        {
            this.CodeGenerationLanguage = language == ProjectLanguage.CSharp ? Language.CSharp
                : language == ProjectLanguage.VB ? Language.VisualBasic : Language.NotSet;
        }

        public Language CodeGenerationLanguage { get; }

        public ProjectLanguage ProjectLanguage
        {
            get
            {
                return this.CodeGenerationLanguage == Language.CSharp ? ProjectLanguage.CSharp
                    : this.CodeGenerationLanguage == Language.VisualBasic ? ProjectLanguage.VB : ProjectLanguage.NotSupported;
            }
        }

        /// <summary>
        /// The language the syntax editor parses the files with; null for a language it doesn't know.
        /// </summary>
        public SyntaxLanguage SyntaxLanguage
        {
            get
            {
                switch (this.CodeGenerationLanguage)
                {
                    case Language.CSharp:
                        return new CSharpSyntaxLanguage();
                    case Language.VisualBasic:
                        return new VBSyntaxLanguage();
                    default:
                        return null;
                }
            }
        }
    }
}
