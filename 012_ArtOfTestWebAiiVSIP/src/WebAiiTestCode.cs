using System.Collections.Generic;
using EnvDTE;

namespace ArtOfTest.WebAiiVSIP
{
    /// <summary>
    /// The code-behind file of a test as the IDE's code model sees it: the class it declares (the test
    /// class the runner calls) and the methods carrying the CodedStep attribute. Parse reads the file again.
    /// </summary>
    internal class WebAiiTestCode
    {
        private readonly ProjectItem _codeFile;
        private readonly List<VSParsedCodedStep> _parsedCodedSteps = new List<VSParsedCodedStep>();
        private string _fullyQualifiedClassName = string.Empty;

        internal WebAiiTestCode(ProjectItem codeFile)
        {
            _codeFile = codeFile;
            Parse();
        }

        /// <summary>
        /// The full name of the first class the file declares; empty when it declares none.
        /// </summary>
        internal string FullyQualifiedClassName
        {
            get { return _fullyQualifiedClassName; }
        }

        /// <summary>
        /// The coded steps of that class, in the order the file declares them.
        /// </summary>
        internal List<VSParsedCodedStep> ParsedCodedSteps
        {
            get { return _parsedCodedSteps; }
        }

        internal void Parse()
        {
            _parsedCodedSteps.Clear();
            _fullyQualifiedClassName = string.Empty;

            FileCodeModel model = _codeFile.FileCodeModel;
            if (model == null)
                return;

            foreach (CodeElement element in model.CodeElements)
            {
                ParseElement(element);
            }
        }

        private void ParseElement(CodeElement element)
        {
            if (element.Kind == vsCMElement.vsCMElementNamespace)
            {
                foreach (CodeElement member in ((CodeNamespace)element).Members)
                {
                    ParseElement(member);
                }
            }
            else if (element.Kind == vsCMElement.vsCMElementClass && _fullyQualifiedClassName.Length == 0)
            {
                CodeClass codeClass = (CodeClass)element;
                _fullyQualifiedClassName = codeClass.FullName;
                foreach (CodeElement member in codeClass.Members)
                {
                    VSParsedCodedStep step;
                    if (member.Kind == vsCMElement.vsCMElementFunction
                        && VSParsedCodedStep.IsCodedStep((CodeFunction)member, out step))
                    {
                        _parsedCodedSteps.Add(step);
                    }
                }
            }
        }
    }
}
