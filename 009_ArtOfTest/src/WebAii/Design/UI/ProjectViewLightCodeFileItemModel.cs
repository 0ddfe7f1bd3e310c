using System.IO;
using ArtOfTest.WebAii.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// A code file's item in the project tree: the code-behind under its test, or a plain code file in a folder.
    /// It shows the file's name and keeps its dirty and in-development states in step with the file.
    /// </summary>
    public class ProjectViewLightCodeFileItemModel : ProjectViewItemModelBase
    {
        private readonly LightCodeFile lightCodeFile;

        public ProjectViewLightCodeFileItemModel(LightCodeFile lightCodeFile)
            : base(ProjectViewItemKind.CodeBehind)
        {
            this.lightCodeFile = lightCodeFile;
            DisplayName = Path.GetFileName(lightCodeFile.Path);
            IsDirty = lightCodeFile.IsDirty;
            this.lightCodeFile.DirtyStateChanged += (codeFile, state) => { IsDirty = state; };
        }

        public LightCodeFile LightCodeFile
        {
            get { return lightCodeFile; }
        }

        public override bool InDevelopment
        {
            get
            {
                return lightCodeFile.InDevelopment;
            }
            set
            {
                lightCodeFile.InDevelopment = value;
                OnPropertyChanged(() => InDevelopment);
            }
        }
    }
}
