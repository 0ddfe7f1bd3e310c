/*
 * Wraps a code-model function that carries a CodedStep attribute. IsCodedStep is the factory: it
 * scans a function's attributes and builds the wrapper from the first match. The wrapper keeps the
 * function's text points to scroll the editor to the step, read its full text or body, and comment
 * out its attribute line. It also parses the attribute's description for a RequiresSilverlight
 * flag. Failures are logged or swallowed and give false, empty strings or no action, never
 * exceptions.
 */
using System;
using ArtOfTest.WebAii.Design;
using EnvDTE;

using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.ProjectModel;

using ErrorHandler=Microsoft.VisualStudio.ErrorHandler;
using Utils = ArtOfTest.WebAii.Design.Utils;

namespace ArtOfTest.WebAiiVSIP
{
    /// <summary>
    /// Delete treats CSharp as "//" comments and every other value as "'" comments.
    /// </summary>
    enum ProjectLanguage
    {
        CSharp,
        VB,
        NotSupported
    }

    [Serializable]
    class ParsedCodedStep
    {
        /// <summary>
        /// Positions are captured once at construction and used later by Show and GetCodeFromStep.
        /// </summary>
        TextPoint _startPoint;
        TextPoint _endPoint;
        string _description;
        string _functionName;

        CodeAttribute _attribute;
        CodeFunction _function; 

        internal string Description
        {
            get { return _description; }
        }

        internal string FunctionName
        {
            get { return _functionName; }
        }

        internal ParsedCodedStep(CodeFunction function, CodeAttribute attr)
        {
            _attribute = attr;
            _functionName = function.Name;

            _startPoint = function.StartPoint;
            _endPoint = function.EndPoint;
            _function = function;
            // Strips any mix of quotes and spaces from both ends of the raw attribute text. For
            // example, "\"Login step\"" becomes Login step.
            _description = attr.Value.Trim(new char[] { '\"', ' ' });
        }

        internal void Show()
        {
#pragma warning disable VSTHRD010
            try
            {
                // The caret moves only if the start point could be shown centered in its pane.
                if (_startPoint.TryToShow(vsPaneShowHow.vsPaneShowCentered, 0))
                {
                    // The attribute's start point lies in the same text document as the function,
                    // so its parent is the document to edit.
                    TextDocument doc = (TextDocument)_attribute.StartPoint.Parent;
                    doc.Selection.MoveToPoint(_startPoint, false);
                }
            }
            catch (Exception ex)
            {
                Utils.LogError(ComponentType.VisualStudio, "Show", ex.ToString());
            }
#pragma warning restore VSTHRD010
        }

        /// <summary>
        /// Places the caret one character before the attribute's start point and inserts a comment
        /// marker there. That character and the rest of its line become a comment, while the
        /// function body stays.
        /// </summary>
        internal void Delete(ProjectLanguage language)
        {
            try
            {
                // Get TextDocument.
                TextDocument doc = (TextDocument)_attribute.StartPoint.Parent;




                // Move to the point we found.
                doc.Selection.MoveToPoint(_attribute.StartPoint, false);

                // LEft 1.
                doc.Selection.CharLeft(false, 1);

                if (language == ProjectLanguage.CSharp)
                {
                    doc.Selection.Text = "//";
                }
                else
                {
                    doc.Selection.Text = "'";
                }
            }
            catch (Exception ex)
            {
                Utils.LogError(ComponentType.VisualStudio, "Delete", ex.ToString());
            }
        }

        internal static bool IsCodedStep(CodeFunction functionCall, out ParsedCodedStep codeStep)
        {
            try
            {
                if (functionCall.Attributes.Count > 0)
                {
                    // Code-model collections are 1-based, so the index runs from 1 to Count. The
                    // name must equal "CodedStep" exactly, and the first match wins.
                    for (int i = 1; i <= functionCall.Attributes.Count; i++)
                    {
                        CodeElement e = functionCall.Attributes.Item(i);
                        if (e.Name == "CodedStep")
                        {
                            codeStep = new ParsedCodedStep(functionCall, (CodeAttribute)e);
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Utils.LogError(ComponentType.VisualStudio, "IsCodedStep", ex.ToString());
            }

            // Reached when no attribute matched or reading them threw; the out value is then null.
            codeStep = null;
            return false;
        }

        /// <summary>
        /// Checks the Description for 'RequiresSilverlight' keyword with =TRUE.
        /// </summary>
        internal bool RequiresSilverlight()
        {
            try
            {
                // The keyword search is case-sensitive, and the first '=' after it is used even if
                // other text lies between them. For example, "RequiresSilverlight = True, x" gives
                // "True, x" after trimming, which starts with "true" ignoring case, so the result
                // is true.
                int requiresSilverlightStart = _description.IndexOf("RequiresSilverlight", 0);
                if (requiresSilverlightStart != -1)
                {                     
                    int equalSignPos = _description.IndexOf('=', requiresSilverlightStart);
                    if (equalSignPos != -1)
                    {
                        string val = _description.Substring(equalSignPos).Trim().Trim(new char[] { '=' }).Trim();
                        if(val.StartsWith("true", StringComparison.OrdinalIgnoreCase))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        internal string GetCodeFromStep()
        {
#pragma warning disable VSTHRD010
            try
            {
                // Returns the whole function text between the captured start and end points, and
                // an empty string on failure.
                return _startPoint.CreateEditPoint().GetText(_endPoint.CreateEditPoint());
            }
            catch (Exception ex)
            {
                Utils.LogError(ComponentType.VisualStudio, "GetCodeFromStep", ex.ToString());
            }
            return string.Empty;
#pragma warning restore VSTHRD010
        }


        internal string GetCodeContent()
        {
#pragma warning disable VSTHRD010
            try
            {
                // Unlike GetCodeFromStep, this reads the body bounds from the function now, so
                // only the body text is returned; any error gives an empty string without logging.
                TextPoint body = _function.GetStartPoint(vsCMPart.vsCMPartBody);
                TextPoint bodyEnd = _function.GetEndPoint(vsCMPart.vsCMPartBody);

                return body.CreateEditPoint().GetText(bodyEnd);
            }
            catch
            {
                return string.Empty;
            }
#pragma warning restore VSTHRD010
        }
    }
}
