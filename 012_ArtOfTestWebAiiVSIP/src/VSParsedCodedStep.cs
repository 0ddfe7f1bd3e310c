/*
 * Wraps a method that carries a "CodedStep" attribute, found through the Visual Studio code model,
 * so the package can navigate to that method, read its text or comment it out. IsCodedStep is the
 * only factory: it checks a CodeFunction and builds a step from the first matching attribute. The
 * constructor records the method's name, its start and end text points, and a description taken
 * from the attribute value. Each operation catches every exception. All but GetCodeContent log the
 * error through Utils.LogError and then return normally, so callers never see a failure.
 */
using System;
using EnvDTE;
using ArtOfTest.WebAii.Design.ProjectModel;
using EnvDTE80;
using ArtOfTest.WebAii.Design.CodeGeneration;
using ArtOfTest.WebAii.Design;
using ArtOfTest.Common.Design;

namespace ArtOfTest.WebAiiVSIP
{
    [Serializable]
    internal class VSParsedCodedStep : ParsedCodeStepBase
    {
        TextPoint _startPoint;
        TextPoint _endPoint;
        CodeAttribute _attribute;
        CodeFunction _function;

        /// <summary>
        /// The description is the attribute value with quote and space characters trimmed from both
        /// ends, so a value of "\"Click login\"" becomes "Click login".
        /// </summary>
        internal VSParsedCodedStep(CodeFunction function, CodeAttribute attr)
        {
            _attribute = attr;
            this.FunctionName = function.Name;
            _startPoint = function.StartPoint;
            _endPoint  = function.EndPoint;
            _function = function;
            this.Description = attr.Value.Trim('\"',' ');
        }

        internal void Show()
        {
            try
            {
                // The caret moves to the method start only if TryToShow reports that the point
                // could be shown, centered in the pane.
                if(_startPoint.TryToShow(EnvDTE.vsPaneShowHow.vsPaneShowCentered,0))
                {
                    TextDocument doc = (TextDocument)_attribute.StartPoint.Parent;
                    doc.Selection.MoveToPoint(_startPoint,false);
                }
            }
            catch (Exception ex)
            {
                Utils.LogError(
                    ComponentType.VSIPPackage,
                    "Show",
                    ex.ToString());
            }
        }

        /// <summary>
        /// Nothing is removed: the attribute and the method are selected and then commented out
        /// with the editor's own command.
        /// </summary>
        public void Delete(ProjectLanguage language)
        {
            try
            {
                // The method is shown first so its document is open and displayed before its
                // selection is changed.
                this.Show();
                TextDocument doc = (TextDocument)_attribute.StartPoint.Parent;
                // The first move collapses the selection at the attribute start, and the second
                // extends it to the method's end, so the commented span covers both the attribute
                // and the method.
                doc.Selection.MoveToPoint(_attribute.StartPoint,false);
                doc.Selection.MoveToPoint(_function.EndPoint, true);

                // Finally use a VS Command to do the job of inserting the commenting chars
                DTE dte = (DTE)Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(DTE));
                dte.ExecuteCommand("Edit.CommentSelection", "");
            }
            catch (Exception ex)
            {
                Utils.LogError(
                    ComponentType.VSIPPackage,
                    "Delete",
                    ex.ToString());
            }
        }


        internal static bool IsCodedStep(CodeFunction functionCall, out VSParsedCodedStep codeStep)
        {
            try
            {
                if (functionCall.Attributes.Count > 0)
                {
                    // Code model collections are 1-based, so the loop runs from 1 to Count
                    // inclusive.
                    for (int i = 1; i <= functionCall.Attributes.Count; i++)
                    {
                        EnvDTE.CodeElement attr = functionCall.Attributes.Item(i);
                        if (attr.Name == "CodedStep")
                        {
                            codeStep = new VSParsedCodedStep(functionCall, (CodeAttribute)attr);
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Utils.LogError(
                    ComponentType.VSIPPackage,
                    "IsCodedStep",
                    ex.ToString());
            }

            // This is reached when no attribute matches or when the check throws, so the out value
            // is null and the result is false.
            codeStep = null;
            return false;
        }

        public string GetCodeFromStep()
        {
            try
            {
                // Returns the full span from the method's start point to its end point, as
                // recorded in the constructor.
                return _startPoint.CreateEditPoint().GetText(_endPoint.CreateEditPoint());
            }
            catch (Exception ex)
            {
                Utils.LogError(
                    ComponentType.VSIPPackage,
                    "GetCodeFromStep",
                    ex.ToString());
            }

            return string.Empty;
        }

        public string GetCodeContent()
        {
            // Get the function's body content
            try
            {
                // vsCMPartBody limits the text to the method body. On failure an empty string is
                // returned and nothing is logged.
                EnvDTE.TextPoint point1 = _function.GetStartPoint(vsCMPart.vsCMPartBody);
                EnvDTE.TextPoint point2 = _function.GetEndPoint(vsCMPart.vsCMPartBody);
                return point1.CreateEditPoint().GetText(point2);
            }
            catch
            {
                return string.Empty;
            }
        }
    }
}
