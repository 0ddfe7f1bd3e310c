using System;
using System.Collections.Generic;
using System.CodeDom;
using System.Text.RegularExpressions;
using System.Text;
using System.IO;
using Microsoft.VisualBasic;
using System.CodeDom.Compiler;
using Microsoft.CSharp;

namespace ArtOfTest.WebAii.Design.CodeGeneration
{
    /// <summary>
    /// Splits a property's text into literal runs and data-column references, then builds one
    /// expression that reads each column from the data row, casts it to the property type and joins
    /// the pieces with "+".
    /// </summary>
    class DataBound
    {
        private MatchCollection _matches;
        private string _expression;
        private string _propertyName;
        private Type _propertyType;
        /// <summary>
        /// Ordered pieces of the expression in source order: the bool is true for a column
        /// reference (the raw match text), false for literal text between or after matches.
        /// </summary>
        private List<KeyValuePair<object, bool>> _expressionMatches;

        public DataBound(MatchCollection matches,
            string expression,
            string propertyName,
            Type propertyType)
        {
            _matches = matches;
            _expression = expression;
            _propertyName = propertyName;
            _propertyType = propertyType;
        }

        internal CodeExpression GetDataStatement(CodeGenMode mode)
        {
            CodeExpression expression = new CodeExpression();

            // Generate expressions for ones with datbase
            // Primitive expressions for ones without databse entries ad this point
            // then done
            try
            {
                // Represents the returning object. it is then wrapped up in a code
                // cast statement (i.e. object is cast to int, etc)

                CreateExpressionMatches();

                // We will first generate individual expressions and store them in this colleciton
                // where databinding is 
                CodeExpressionCollection expressions = new CodeExpressionCollection();

                // Now for each match, generate code to get database value and add it to our string
                // Also, for each non-matching string, simply append that to the expression
                foreach (KeyValuePair<object, bool> kvp in _expressionMatches)
                {
                    // Then fetches the value form the database like this: DataRow["ColumnName"]
                    if (kvp.Value == true)
                    {
                        // Matches that were never split into pieces produce no entry, so an
                        // expression with no matches yields only its literal text.
                        expressions.Add(GetCodeExpressionFromColumn(ScrubExpression(kvp.Key), mode));
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(kvp.Key.ToString()))
                        {
                            // Non-data bound portion of our expression, simply append it
                            expressions.Add(GetPrimitive(kvp.Key));
                        }
                    }
                }

                // With several pieces the generated code strings are joined by " + " into one
                // snippet, because the language-specific text is needed to build a single
                // expression. Example: "Hello " then $(Name) gives "Hello" +
                // (string)(TestContext.DataRow["Name"]) in C#.
                if (expressions.Count > 1)
                {
                    // We add all expressions together using + and then wrap up in a cast
                    StringBuilder sb = new StringBuilder();
                    foreach (CodeExpression expr in expressions)
                    {
                        // IndexOf finds the first equal element, so a repeated piece would be
                        // placed by where it first appears; the last piece is the one written
                        // without a trailing " + ".
                        if (expressions.IndexOf(expr) == expressions.Count - 1)
                        {
                            sb.Append(GenerateCodeString(expr));
                        }
                        else
                        {
                            sb.Append(GenerateCodeString(expr) + " + ");
                        }
                    }
                    expression = new CodeSnippetExpression(sb.ToString());
                }
                else
                {
                    // Throws when no pieces exist (empty expression and no matches); the catch
                    // below then logs it and an empty CodeExpression is returned.
                    expression = expressions[0];
                }



                return expression;
            }
            catch (Exception exc)
            {
                Utils.LogError(ComponentType.CodeGeneration, "GetDataStatement", exc.ToString());
            }


            return new CodeExpression();
        }

        private object ScrubExpression(object value)
        {
            string v = value.ToString();
            // Strips the leading "$" and "(" and the trailing ")". Example: "$(3)" becomes the int
            // 3, which makes a column-index lookup, while "$(City)" becomes the string "City",
            // which makes a column-name lookup.
            v = v.TrimStart(new char[] { '$', '(' });
            v = v.TrimEnd(new char[] { ')' });

            int n;
            if (int.TryParse(v, out n))
            {
                return n;
            }
            else
            {
                return v;
            }
        }

        private CodeExpression GetCodeExpressionFromColumn(object column, CodeGenMode mode)
        {
            CodeSnippetExpression snippet = null;
            CodeCastExpression returnCast = null;
            try
            {
                // Custom mode reads from Data; any other mode reads from TestContext.DataRow.
                if (mode == CodeGenMode.Custom)
                {
                    // Code generation mode (2)
                    // DataRow["Name"] is transformed to
                    // (string)Data["Name"]
                    snippet = new CodeSnippetExpression("Data");
                }
                else
                {
                    // Inline data binding mode, or mode (1)
                    // DataRow["Name"] is transformed to
                    // (string) TestContext.DataRow["Name"]

                    snippet = new CodeSnippetExpression("TestContext.DataRow");
                }
                //Indexer e.g. DataRow["ColumnName"];
                CodeIndexerExpression indexer = new CodeIndexerExpression(snippet, new CodePrimitiveExpression(column));

                // To optimize performence we should wrap it in a code cast expression, casting
                // to the proper type. (i.e. this is a string property, should cast to string)
                returnCast = new CodeCastExpression(_propertyType, indexer);
            }
            catch (Exception exc)
            {
                Utils.LogError(ComponentType.CodeGeneration, "GetCodeExpressionFromColumn", exc.ToString());
            }
            // This is null when building the indexer or cast throws, so the caller then adds a
            // null piece to the collection.
            return returnCast;
        }

        private CodeExpression GetPrimitive(object value)
        {
            return new CodePrimitiveExpression(value);
        }

        private CodeExpression CombineStatement(CodeExpression left, CodeExpression right)
        {
            return new CodeBinaryOperatorExpression(left, CodeBinaryOperatorType.Add, right);
        }

        private void CreateExpressionMatches()
        {
            try
            {
                _expressionMatches = new List<KeyValuePair<object, bool>>();
                int previousIndex = 0;
                for (int x = 0; x < _matches.Count; x++)
                {
                    //Take this regular expression portion, and append it to end of string
                    //This is the user string portion 
                    Match match = _matches[x];
                    // Takes the literal text between the end of the previous match and the start
                    // of this one; the matches are assumed to be in ascending, non-overlapping
                    // order, otherwise the length goes negative and Substring throws.
                    string notMatchingString = _expression.Substring(previousIndex, match.Index - previousIndex);
                    if (!string.IsNullOrEmpty(notMatchingString))
                    {
                        _expressionMatches.Add(new KeyValuePair<object, bool>(notMatchingString, false));
                    }



                    // Generate code to get database object
                    _expressionMatches.Add(new KeyValuePair<object, bool>(match.Value, true));
                    previousIndex = match.Index + match.Length;
                }

                // Literal text after the last match, for example the trailing "!" in "$(Name)!".
                if (previousIndex < _expression.Length)
                {
                    string notMatchingString = _expression.Substring(previousIndex);
                    if (!string.IsNullOrEmpty(notMatchingString))
                    {
                        _expressionMatches.Add(new KeyValuePair<object, bool>(notMatchingString, false));
                    }
                }
            }
            catch (Exception exc)
            {
                Utils.LogError(ComponentType.CodeGeneration, "CreateExpressionMatches", exc.ToString());
            }
        }

        private string GenerateCodeString(CodeExpression codeExpression)
        {
            try
            {
                CodeGeneratorOptions opts = new CodeGeneratorOptions();
                opts.BracingStyle = "C";
                opts.BlankLinesBetweenMembers = true;
                opts.IndentString = "        ";
                opts.ElseOnClosing = true;

                CodeDomProvider provider;

                // The output language follows the current test's project: any value other than
                // "CSharp" produces VB code.
                if (Orchestrator.Current.CurrentTest.Project.VsProjectLanguage.Equals("CSharp", StringComparison.OrdinalIgnoreCase))
                {
                    provider = new CSharpCodeProvider();
                }
                else
                {
                    provider = new VBCodeProvider();
                }

                StringBuilder sb = new StringBuilder();
                StringWriter sw = new StringWriter(sb);

                provider.GenerateCodeFromExpression(codeExpression, sw, opts);
                sw.Close();
                provider.Dispose();

                return sb.ToString();
            }
            catch (Exception exc)
            {
                Utils.LogError(ComponentType.CodeGeneration, "GenerateCodeString", exc.ToString());
            }

            return string.Empty;
        }

        public override string ToString()
        {
            return _propertyName;
        }
    }
}
