using System;
using System.Linq;

using QuaneniaSoftware.SyntaxEditor;
using QuaneniaSoftware.SyntaxEditor.Addons.DotNet.Ast;

namespace ArtOfTest.WebAii.Design.CodeGeneration
{
    /// <summary>
    /// A method of a test's code-behind file that carries the CodedStep attribute, as the standalone code
    /// service finds it in its own document: the offsets of the method, its name, its description literal
    /// and its editable body, which TestCode keeps in step while the user edits.
    /// </summary>
    internal class StandaloneParsedCodedStep : ParsedCodeStepBase
    {
        /// <summary>
        /// Start of the method with its attributes.
        /// </summary>
        public int MethodStart { get; set; }

        public int MethodEnd { get; set; }

        /// <summary>
        /// The offset of the body's opening brace (C#) or the end of the Sub line (Visual Basic).
        /// </summary>
        public int BlockStartOffset { get; set; }

        /// <summary>
        /// Just past the body's closing brace (C#) or the start of the End Sub line (Visual Basic).
        /// </summary>
        public int BlockEndOffset { get; set; }

        /// <summary>
        /// The body that the editor shows: from the start of its first line (the one after the opening
        /// brace) to the end of its last line.
        /// </summary>
        public int EditableMethodStart { get; set; }

        public int EditableMethodEnd { get; set; }

        /// <summary>
        /// The description's string literal in the attribute, quotes included.
        /// </summary>
        public int EditableAttributeStart { get; set; }

        public int EditableAttributeEnd { get; set; }

        public int EditableMethodNameStart { get; set; }

        public int EditableMethodNameEnd { get; set; }

        /// <summary>
        /// The smallest indent of the body's lines, cut off in the editor's view.
        /// </summary>
        public int LeastOffset { get; set; }

        /// <summary>
        /// A method with a body and a CodedStep attribute is a coded step; its description is the
        /// attribute's text literal followed by the attribute's other arguments.
        /// </summary>
        internal static bool IsCodedStep(MethodDeclaration method, Document document, out StandaloneParsedCodedStep step)
        {
            step = null;
            AttributeDeclaration attribute = method.Attributes.FirstOrDefault(a => a.Name == "CodedStep");
            if (attribute == null || method.BlockEndOffset < 0)
            {
                return false;
            }

            step = new StandaloneParsedCodedStep();
            step.FunctionName = method.Name.Text;
            step.MethodStart = method.StartOffset;
            step.MethodEnd = method.EndOffset;
            step.BlockStartOffset = method.BlockStartOffset;
            step.BlockEndOffset = method.BlockEndOffset;
            step.EditableMethodNameStart = method.Name.TextRange.StartOffset;
            step.EditableMethodNameEnd = method.Name.TextRange.EndOffset;

            if (attribute.Arguments.Count > 0)
            {
                TextRange literal = attribute.Arguments[0];
                step.EditableAttributeStart = literal.StartOffset;
                step.EditableAttributeEnd = literal.EndOffset;
                step.Description = Unquote(document.GetSubstring(literal.StartOffset, literal.Length))
                    + document.GetSubstring(literal.EndOffset, attribute.ArgumentsTextRange.EndOffset - literal.EndOffset);
            }
            else
            {
                step.EditableAttributeStart = attribute.ArgumentsTextRange.StartOffset;
                step.EditableAttributeEnd = attribute.ArgumentsTextRange.EndOffset;
                step.Description = string.Empty;
            }

            DocumentLineCollection lines = document.Lines;
            bool braces = document.GetSubstring(method.BlockStartOffset, 1) == "{";
            int bodyStart = braces ? method.BlockStartOffset + 1 : method.BlockStartOffset;
            int bodyEnd = braces ? method.BlockEndOffset - 1 : method.BlockEndOffset;

            DocumentLine openLine = lines[lines.IndexOf(method.BlockStartOffset)];
            step.EditableMethodStart = (openLine.EndOffset <= bodyStart || document.GetSubstring(bodyStart, openLine.EndOffset - bodyStart).Trim().Length == 0)
                && openLine.Index + 1 < lines.Count ? lines[openLine.Index + 1].StartOffset : bodyStart;

            DocumentLine closeLine = lines[lines.IndexOf(bodyEnd)];
            step.EditableMethodEnd = (!braces || document.GetSubstring(closeLine.StartOffset, bodyEnd - closeLine.StartOffset).Trim().Length == 0)
                && closeLine.Index > 0 ? lines[closeLine.Index - 1].EndOffset : bodyEnd;
            step.EditableMethodEnd = Math.Max(step.EditableMethodEnd, step.EditableMethodStart);

            int least = int.MaxValue;
            for (int i = lines.IndexOf(step.EditableMethodStart); i <= lines.IndexOf(step.EditableMethodEnd) && step.EditableMethodEnd > step.EditableMethodStart; i++)
            {
                if (lines[i].Text.Trim().Length > 0)
                {
                    least = Math.Min(least, lines[i].IndentAmount);
                }
            }

            step.LeastOffset = least == int.MaxValue ? openLine.IndentAmount + 4 : least;
            return true;
        }

        /// <summary>
        /// The text of a string literal: @"a ""b""" and "a ""b""" (Visual Basic) give a "b", "a \"b\"" gives a \"b\".
        /// </summary>
        private static string Unquote(string literal)
        {
            bool verbatim = literal.StartsWith("@\"");
            if (verbatim)
            {
                literal = literal.Substring(1);
            }

            if (literal.Length >= 2 && literal[0] == '"' && literal[literal.Length - 1] == '"')
            {
                literal = literal.Substring(1, literal.Length - 2);
                return literal.Contains("\\\"") ? literal : literal.Replace("\"\"", "\"");
            }

            return literal;
        }
    }
}
