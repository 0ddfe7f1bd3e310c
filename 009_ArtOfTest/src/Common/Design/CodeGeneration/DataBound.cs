using System;
using System.Collections.Generic;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Data;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using ArtOfTest.WebAii.Design;

namespace ArtOfTest.Common.Design.CodeGeneration
{ 
    /// <summary>
    /// The purpose of this class is to generate a CodeExpression given a
    /// MatchCollection and the original data binding expression.
    /// </summary>
    public class DataBound
    {
        private MatchCollection _matches;
        private string _expression;
        private string _propertyName;
        private Type _propertyType;
        private List<KeyValuePair<object, bool>> _expressionMatches;

        public DataBound(MatchCollection matches, string expression, string propertyName, Type propertyType)
        {
            _matches = matches;
            _expression = expression;
            _propertyName = propertyName;
            _propertyType = propertyType;
        }

        /// <summary>
        /// This method will create a CodeStatement given the matches and original expression.
        /// </summary>
        /// <returns>A CodeExpression which represents the statement</returns>
        public CodeExpression GetDataStatement(CodeGenMode mode, CodeGenerationLanguage language)
        {
            // Starts as a bare CodeExpression so a caller still gets a non-null value when an
            // exception below is reported and swallowed.
            CodeExpression result = new CodeExpression();
            try
            {
                // Must run first: it rebuilds _expressionMatches from _matches and _expression, so
                // a repeated call starts from a fresh list.
                CreateExpressionMatches();
                CodeExpressionCollection list = new CodeExpressionCollection();

                // iterate all the matches we have found from the MatchCollection
                foreach (KeyValuePair<object, bool> match in _expressionMatches)
                {
                    // True marks a bind token such as $(Col); false marks literal text lying
                    // between or around tokens.
                    if (match.Value)
                    {
                        // A token made only of digits becomes an int, so $(2) indexes the row by
                        // column position while $(Name) indexes by column name.
                        list.Add(GetCodeExpressionFromColumn(ScrubExpression(match.Key), mode));
                    }
                    else if (!string.IsNullOrEmpty(match.Key.ToString()))
                    {
                        // Literal text segments are emitted as string literals so they can be
                        // joined with the bound values.
                        list.Add(GetPrimitive(match.Key));
                    }
                } 

                // Several parts are joined into one snippet; for "Hi $(Name)" this gives "Hi " +
                // (cast)Convert.ChangeType(Data["Name"], ...).
                if (list.Count > 1)
                {
                    // This is a merge string
                    StringBuilder builder = new StringBuilder();

                    foreach (CodeExpression exp in list)
                    {
                        // IndexOf finds the first equal entry, so " + " is left off only when the
                        // current part is the last one in the list.
                        if (list.IndexOf(exp) == list.Count - 1)
                        {
                            builder.Append(GenerateCodeString(exp, language));
                        }
                        else
                        {
                            builder.Append(GenerateCodeString(exp, language) + " + ");
                        }
                    }

                    result = new CodeSnippetExpression(builder.ToString());
                }
                else
                {
                    // With a single part the CodeDom tree is returned as is, not as a snippet, so
                    // it stays language neutral. An empty list throws here, and that exception is
                    // reported, leaving the bare default.
                    result = list[0];
                }
            }
            catch(Exception ex) 
            {
                TraceInfo.Error.ReportException(ex, Constants.ComponentName);
            }

            return result; 
        }

        /// <summary>
        /// This method will trim junk from our data binding expression.  For example,
        /// if our expression was $(Data), we really need to get "Data" only and so forth.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private object ScrubExpression(object value)
        {
            string val = value.ToString();
            // Trims every leading '$' and '(' and every trailing ')', not just one of each, so a
            // column name that itself ends in ')' loses that character.
            val = val.TrimStart(new char[] { '$', '(' });
            val = val.TrimEnd(new char[] { ')' });

            int result;
            if (int.TryParse(val, out result))
                return result;

            return val;
        }

        /// <summary>
        /// This method will return a code expression given
        /// a column for the data binding source. i.e.,
        /// Data["Column1"].
        /// </summary>
        /// <param name="column"></param>
        /// <returns></returns>
        private CodeExpression GetCodeExpressionFromColumn(object column, CodeGenMode mode)
        {
            CodeSnippetExpression data = null;
            CodeCastExpression statement = null;
            CodeExpression changeType = null;

            try
            {
                // Generated tests read the current row from TestContext.DataRow, while other modes
                // read it from the step's Data property.
                if (mode == CodeGenMode.GenerateTests)
                    data = new CodeSnippetExpression("TestContext.DataRow");
                else
                    data = new CodeSnippetExpression("Data");

                CodeIndexerExpression indexer = new CodeIndexerExpression(data, new CodePrimitiveExpression(column));
                // The generated code converts with Convert.ChangeType and then casts, because a
                // row value typed as object cannot be cast straight to a value type that differs
                // from its boxed type.
                // ChangeType makes no enum from a row's text, so an enum is parsed from it.
                if (_propertyType.IsEnum)
                    changeType = new CodeMethodInvokeExpression(
                        new CodeTypeReferenceExpression(typeof(System.Enum)),
                        "Parse",
                        new CodeTypeOfExpression(_propertyType),
                        new CodeMethodInvokeExpression(indexer, "ToString"));
                else
                    changeType = new CodeMethodInvokeExpression(
                        new CodeTypeReferenceExpression(typeof(System.Convert)),
                        "ChangeType",
                        indexer,
                        new CodeTypeOfExpression(_propertyType));
                statement = new CodeCastExpression(_propertyType, changeType);

            }
            catch (Exception ex)
            {
                TraceInfo.Error.ReportException(ex, Constants.ComponentName);
            }

            // Null when building the expression throws; GetDataStatement then adds that null to
            // its list.
            return statement;
        }

        /// <summary>
        /// This method ensures the value is wrapped into a CodePrimitiveExpression
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private CodeExpression GetPrimitive(object value)
        {
            return new CodePrimitiveExpression(value);
        }

        /// <summary>
        /// This method will combine two code expression objects into
        /// one CodeBinaryOperatorExpression object with the operator
        /// type set to CodeBinaryOperatorType.Add.
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        private CodeExpression CombineStatement(CodeExpression left, CodeExpression right)
        {
            return new CodeBinaryOperatorExpression(left, CodeBinaryOperatorType.Add, right);
        }

        /// <summary>
        /// This method is used to create a collection of extracted matched so we
        /// know what needs to be encoded.
        /// </summary>
        private void CreateExpressionMatches()
        {
            try
            {
                _expressionMatches = new List<KeyValuePair<object, bool>>();
                int startIndex = 0;

                // Walks the matches in order, so _matches must be ascending and non-overlapping
                // for the Substring lengths to stay non-negative.
                for (int i = 0; i < _matches.Count; i++)
                {
                    Match match = _matches[i];
                    string beforeMatch = _expression.Substring(startIndex, match.Index - startIndex);

                    if (!string.IsNullOrEmpty(beforeMatch))
                        _expressionMatches.Add(new KeyValuePair<object, bool>(beforeMatch, false));

                    _expressionMatches.Add(new KeyValuePair<object, bool>(match.Value, true));
                    // The next literal segment begins right after this token.
                    startIndex = (match.Index + match.Length);
                }

                // Text after the last token, or the whole expression when there are no matches, is
                // kept as a literal.
                if (startIndex < _expression.Length)
                {
                    string lastMatch = _expression.Substring(startIndex);

                    if(!string.IsNullOrEmpty(lastMatch))
                        _expressionMatches.Add(new KeyValuePair<object, bool>(lastMatch, false));
                }
            }
            catch(Exception ex)
            {
                TraceInfo.Error.ReportException(ex, Constants.ComponentName);
            }
        }

        /// <summary>
        /// This method will return a string representation of the code being generated
        /// </summary>
        /// <param name="codeExpression"></param>
        /// <returns></returns>
        private string GenerateCodeString(CodeExpression codeExpression, CodeGenerationLanguage language)
        {
            try
            {
                // Setup Codegen Options
                CodeGeneratorOptions options = new CodeGeneratorOptions();
                options.BracingStyle = "C";
                options.BlankLinesBetweenMembers = true;
                options.IndentString = "        ";
                options.ElseOnClosing = true;

                // Create the code provider
                CodeDomProvider provider;

                // Any language other than CSharp gets VB syntax.
                if (language == CodeGenerationLanguage.CSharp)
                    provider = new Microsoft.CSharp.CSharpCodeProvider();
                else
                    provider = new Microsoft.VisualBasic.VBCodeProvider();

                // Now generate the code into a string.
                StringBuilder cleanBuilder = new StringBuilder();
                StringWriter stringWriter = new StringWriter(cleanBuilder);

                // Only the expression text is written; the bracing and indent options do not
                // change the output of a single expression.
                provider.GenerateCodeFromExpression(codeExpression, stringWriter, options);

                stringWriter.Close();
                provider.Dispose();

                // Return generate code string.
                return cleanBuilder.ToString();
            }
            catch (Exception ex)
            {
                TraceInfo.Error.ReportException(ex, Constants.ComponentName);
            }

            // On failure this part adds nothing, so a merged string can lose a segment or end with
            // a dangling " + ".
            return string.Empty;
        }


        /// <summary>
        /// Returns the property name so this object shows by its bound property in lists and when
        /// debugged.
        /// </summary>
        public override string ToString()
        {
            return _propertyName;
        }
    }
}
