using EnvDTE;
using ArtOfTest.WebAii.Design.CodeGeneration;

namespace ArtOfTest.WebAiiVSIP
{
    /// <summary>
    /// The code-behind file of a test as the IDE's code model sees it (the IDE's kind of the design's test code): the
    /// class it declares (the test class the runner calls) and the methods carrying the CodedStep attribute, as
    /// VSParsedCodedStep. Parse reads the file again.
    /// </summary>
    internal class WebAiiTestCode : TestCodeBase
    {
        private readonly ProjectItem _codeFile;

        internal WebAiiTestCode(ProjectItem codeFile, string testPath)
        {
            _codeFile = codeFile;
            _testPath = testPath;
            Parse();
        }

        internal void Parse()
        {
            _parsedSteps = new ArtOfTest.WebAii.Design.CodeGeneration.ParsedCodeStepsCollection();
            _fullyQualifiedTypeName = string.Empty;

            FileCodeModel model = _codeFile.FileCodeModel;
            if (model == null)
            {
                SetInError("The code model of " + _codeFile.Name + " can't be read.");
                return;
            }

            // The first class the file declares is the test class; its CodedStep methods are the coded steps (a second
            // method of the same name is left out, as the collection is keyed by name).
            CodeClass codeClass = CodeGeneration.CodeHelper.FindClass(model.CodeElements);
            if (codeClass == null)
            {
                return;
            }
            _fullyQualifiedTypeName = codeClass.FullName;
            foreach (CodeElement member in codeClass.Members)
            {
                VSParsedCodedStep step;
                if (member.Kind == vsCMElement.vsCMElementFunction
                    && VSParsedCodedStep.IsCodedStep((CodeFunction)member, out step)
                    && !_parsedSteps.Contains(step.FunctionName))
                {
                    _parsedSteps.Add(step);
                }
            }
        }

        /// <summary>
        /// Shows the coded step's method in the code editor.
        /// </summary>
        internal override void GotoCodedStep(string functionId)
        {
            if (_parsedSteps.Contains(functionId))
            {
                ((VSParsedCodedStep)_parsedSteps[functionId]).Show();
            }
        }
    }
}
