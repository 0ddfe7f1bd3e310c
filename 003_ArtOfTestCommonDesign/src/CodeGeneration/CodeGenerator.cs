/*
 * Turns test steps into CodeDom trees and renders those trees as C# or Visual Basic source.
 * GenerateTestMethod builds a whole test method: framework and data-source attributes, setup
 * statements, then each step's code, which the step itself appends through its TestMethod
 * property. GenerateStepCode does the same for a single step as a preview snippet. The render
 * helpers share one set of formatting options and a provider picked by GetLanguageProvider. Each
 * entry point catches any exception, logs it under the component name with its own method name,
 * and returns an empty string, list or method instead of throwing.
 */
using System;
using System.IO;
using System.CodeDom;
using System.Text;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using ArtOfTest.Common.Design.ProjectModel;
using System.Collections.ObjectModel;
using ArtOfTest.Common.Design.Logging;
using ArtOfTest.Common.Design.Data;
using Microsoft.CSharp;
using Microsoft.VisualBasic;
using System.Linq;

namespace ArtOfTest.Common.Design.CodeGeneration
{
    internal static class CodeGenerator
    {
        // Intended to use for generating code snippets like step within test steps list boxes
        internal static string GenerateStepCode(AutomationStepBase step, CodeGenerationLanguage lang)
        {
            try
            {
                // The step writes into whatever method its TestMethod points at, so it is first
                // given a new empty method with no test attribute. ToCode then appends this step's
                // statements in CodedStep mode, and only those statements are rendered.
                step.AutoStep.CodeGenMode = CodeGenMode.CodedStep;
                step.AutoStep.TestMethod = CreateTestMethod(UnitTestType.None, "", "");
                step.AutoStep.ToCode();
                // WaitGenerated is cleared after each ToCode call, here and in GenerateTestMethod,
                // so the step does not keep the value left by this generation.
                step.AutoStep.WaitGenerated = false;
                return GenerateCodeFromStatements(lang, step.AutoStep.TestMethod.Statements);
            }
            catch (Exception ex)
            {
                LogProvider.LogError(Constants.ComponentName, "GenerateStepCode", ex.ToString());
            }

            // Any failure, including an unrecognized language, yields an empty snippet.
            return string.Empty;
        }

        internal static string GenerateCodeString(CodeMemberMethod codeMember, CodeGenerationLanguage codeLanguage)
        {
            try
            {
                CodeGeneratorOptions options = new CodeGeneratorOptions();
                // C bracing puts each brace on its own line and members are separated by blank
                // lines. Indentation is eight spaces, and else is written right after the closing
                // brace of its if.
                options.BracingStyle = "C";
                options.BlankLinesBetweenMembers = true;
                options.IndentString = "        ";
                options.ElseOnClosing = true;
                StringBuilder sb = new StringBuilder();
                StringWriter writer = new StringWriter(sb);
                CodeDomProvider cdp = GetLanguageProvider(codeLanguage);
                cdp.GenerateCodeFromMember(codeMember, writer, options);
                // Closing the StringWriter leaves its StringBuilder readable, so the text is taken
                // from sb afterwards.
                writer.Close();
                cdp.Dispose();
                return sb.ToString();
            }
            catch (Exception ex)
            {
                LogProvider.LogError(Constants.ComponentName, "GenerateCodeString", ex.ToString());
            }
            return string.Empty;
        }

        internal static string GenerateCodeFromStatements(CodeGenerationLanguage language, CodeStatementCollection statements)
        {
            try
            {
                CodeDomProvider provider = GetLanguageProvider(language);
                StringBuilder sb = new StringBuilder();
                StringWriter writer = new StringWriter(sb);

                // The CodeDom do not provide a way to 
                // render a single member/block, 
                // therefore thses options are used to trim the 
                // extra code that enclosed the statement block.
                CodeGeneratorOptions options = new CodeGeneratorOptions();
                options.BracingStyle = "C";
                options.BlankLinesBetweenMembers = true;
                options.IndentString = "        ";
                options.ElseOnClosing = true;

                // Each statement is rendered on its own with no enclosing method or class, so the
                // output is just the step's lines; an empty collection yields an empty string.
                foreach (CodeStatement statement in statements)
                {
                    provider.GenerateCodeFromStatement(statement, writer, options);
                }

                // writer.ToString returns the text of the same StringBuilder the provider wrote
                // into.
                return writer.ToString();
            }
            catch (Exception ex)
            {
                LogProvider.LogError(Constants.ComponentName, "GenerateCodeFromStatements", ex.ToString());
            }
            return string.Empty;
        }

        internal static string GenerateCodeFromExpression(CodeGenerationLanguage language, CodeExpression expression)
        {
            try
            {
                CodeDomProvider provider = GetLanguageProvider(language);
                StringBuilder sb = new StringBuilder();
                StringWriter writer = new StringWriter(sb);

                // The CodeDom do not provide a way to 
                // render a single member/block, 
                // therefore thses options are used to trim the 
                // extra code that enclosed the statement block.
                CodeGeneratorOptions options = new CodeGeneratorOptions();
                options.BracingStyle = "C";
                options.BlankLinesBetweenMembers = true;
                options.IndentString = "        ";
                options.ElseOnClosing = true;
                // An expression is rendered without a statement terminator, so the result can be
                // embedded inline.
                provider.GenerateCodeFromExpression(expression, writer, options);
                return writer.ToString();
            }
            catch (Exception ex)
            {
                LogProvider.LogError(Constants.ComponentName, "GenerateCodeFromExpression", ex.ToString());
            }
            return string.Empty;
        }


        /// <summary>
        /// Builds the complete test method in a fixed order: the method with its framework
        /// attribute, data-source attributes, Silverlight enabling, browser launch, per-step
        /// pre-init code, once-per-type init code, and finally each step's own code followed by a
        /// blank line. requiredReferences is assigned before the try, so on failure the caller
        /// still gets a list, possibly partly filled, along with an empty method.
        /// </summary>
        internal static CodeMemberMethod GenerateTestMethod(
            TestBase test,
            CodeGenerationLanguage codeLanguage,
            UnitTestType unitTestType,
            bool codePreview,
            string dataFileName,
            out List<string> requiredReferences,
            bool launchBrowser)
        {
            requiredReferences = new List<string>();
            try
            {
                CodeMemberMethod meth = CreateTestMethod(unitTestType, test.Name, test.Description);

                // At this point we ignore the CodeGenerationLanguage type for attribute generation since these attribute types do not 
                // change by language
                if (!codePreview && test.IsDataDriven && test.IsDataEnabled)
                {
                    // Only the built-in grid is written out as an XML file, and its
                    // project-relative path feeds the DeploymentItem attribute. Other data types
                    // leave xmlFile null and take their source from DataInfo.
                    string xmlFile = null;
                    if (test.DataInfo.DataType == TestDataType.BuiltInGrid)
                    {
                        // CreateXMLDataFile also sets DataInfo.XmlFilePath, which
                        // GenerateDataDrivenAttribute reads next, so this call has to come first.
                        xmlFile = CreateXMLDataFile(test, test.DataInfo.GenerateXMLDocument(), dataFileName);
                    }
                    List<CodeAttributeDeclaration> attList = GenerateDataDrivenAttribute(test.DataInfo, xmlFile);
                    foreach (CodeAttributeDeclaration att in attList)
                    {
                        meth.CustomAttributes.Add(att);
                    }
                }

                foreach (AutomationStepBase step in test.Steps)
                {
                    // Get the reference needed so the project can add them
                    foreach (string reference in step.AutoStep.RequiredAssemblyReferences)
                    {
                        // The Contains check keeps each assembly once, in first-seen order, even
                        // when several steps need it.
                        if (!requiredReferences.Contains(reference))
                        {
                            requiredReferences.Add(reference);
                        }
                    }
                }

                // We cannot use a silverlight object without enabling silverlight testing.
                if (test.Steps.Any(
                    (step) => step.AutoStep.TechnologyType == TechnologyType.Silverlight))
                {
                    // These statements are emitted once, at the top, when at least one step
                    // targets Silverlight, before the browser launch and all step code.
                    meth.Statements.Add(new CodeCommentStatement("Enable Silverlight testing"));
                    meth.Statements.Add(new CodeSnippetExpression("Manager.Settings.EnableSilverlight = true"));
                    // A "\r" snippet is the separator used throughout to leave an empty line
                    // between generated blocks.
                    meth.Statements.Add(new CodeSnippetStatement("\r"));
                }

                if (launchBrowser)
                {
                    meth.Statements.Add(new CodeCommentStatement("Launch an instance of the browser"));
                    meth.Statements.Add(new CodeExpressionStatement(new CodeSnippetExpression("Manager.LaunchNewBrowser()")));
                    meth.Statements.Add(new CodeSnippetStatement("\r"));
                }

                // Call any Prestep initializier code
                foreach (AutomationStepBase step in test.Steps)
                {
                    // Each step with pre-init code is pointed at the shared method before
                    // ToCodeInit. Every such step emits its init code, even when a step of the
                    // same type already did.
                    if (step.AutoStep is IGeneratePreTestInitCode)
                    {
                        step.AutoStep.TestMethod = meth;
                        ((IGeneratePreTestInitCode)(step.AutoStep)).ToCodeInit(meth);
                        meth.Statements.Add(new CodeSnippetExpression("\r"));
                    }
                }
                // Adding 1 step to deal with step-once and data-driven code generation situation.
                Dictionary<Type, object> generatedTypes = new Dictionary<Type,object> ();
                // generatedTypes serves only as a set of step types already handled. Each
                // IGeneratePreTestInitCodeOnce step gets a read-only snapshot of the types seen
                // before it, and its own type is recorded afterwards. With two steps of type A,
                // the first sees an empty list and the second sees [A].
                foreach (AutomationStepBase step in test.Steps)
                {
                    if (step.AutoStep is IGeneratePreTestInitCodeOnce)
                    {
                        ReadOnlyCollection<Type> generatedTypesList = new ReadOnlyCollection<Type>(new List<Type>(generatedTypes.Keys));
                        ((IGeneratePreTestInitCodeOnce)step.AutoStep).ToCodeInitOnce(generatedTypesList, meth);
                        generatedTypes[step.AutoStep.GetType()] = null;
                    }
                }

                foreach (AutomationStepBase step in test.Steps)
                {
                    // OneWay mode and the shared method are set on each step before ToCode, which
                    // appends the step's statements to meth in test order.
                    step.AutoStep.CodeGenMode = CodeGenMode.OneWay;
                    step.AutoStep.TestMethod = meth;
                    step.AutoStep.ToCode();
                    
                    step.AutoStep.WaitGenerated = false;
                    meth.Statements.Add(new CodeSnippetStatement("\r"));
                }


                return meth;
            }
            catch (Exception ex)
            {
                LogProvider.LogError(Constants.ComponentName, "GenerateTestMethod", ex.ToString());
            }
            // On failure the caller gets an empty CodeMemberMethod rather than null.
            return new CodeMemberMethod();
        }


        #region Test Method Code Generator

        private static CodeMemberMethod CreateTestMethod(UnitTestType template,string name, string description)
        {
            CodeMemberMethod meth = new CodeMemberMethod();
            // The description becomes the method's comment, and the name is turned into a valid
            // identifier, so a test named "3 Login test" yields method _3_Login_test.
            meth.Comments.Add(new CodeCommentStatement(new CodeComment(description)));
            meth.Attributes = MemberAttributes.Public | MemberAttributes.Final;
            meth.Name = GetValidVariableName(name);
            meth.ReturnType = new CodeTypeReference(typeof(void));
            // MbUnit and NUnit share the Test attribute. UnitTestType.None, which GenerateStepCode
            // passes, and any unlisted value add no attribute.
            switch (template)
            {
                case UnitTestType.MbUnit:
                case UnitTestType.NUnit:
                    meth.CustomAttributes.Add(new CodeAttributeDeclaration("Test"));   
                    break;
                case UnitTestType.XUnit:
                    meth.CustomAttributes.Add(new CodeAttributeDeclaration("Fact"));   
                    break;
                case UnitTestType.VS:
                    meth.CustomAttributes.Add(new CodeAttributeDeclaration("TestMethod"));   
                    break;
            }
            return meth;
        }

        /// <summary>
        /// Returns the attributes that bind the test method to its data source, reading rows
        /// sequentially. CSV and XML use a fixed provider name, while a database source takes its
        /// provider from DataInfo. All three take the connection string and table from DataInfo,
        /// and None yields an empty list.
        /// </summary>
        internal static List<CodeAttributeDeclaration> GenerateDataDrivenAttribute(DataInfo dataInfo,string xmlFileName)
        {
            try
            {
                List<CodeAttributeDeclaration> attrList = new List<CodeAttributeDeclaration>();
                switch (dataInfo.DataType)
                {
                    case TestDataType.None:
                        break;
                    case TestDataType.CSVFile:
                        attrList.Add(new CodeAttributeDeclaration("DataSource",
                        new CodeAttributeArgument(new CodeSnippetExpression("\"Microsoft.VisualStudio.TestTools.DataSource.CSV\"")),
                        new CodeAttributeArgument(new CodePrimitiveExpression(dataInfo.ConnectionString)),
                        new CodeAttributeArgument(new CodePrimitiveExpression(dataInfo.DataTable)),
                        new CodeAttributeArgument(new CodeSnippetExpression("DataAccessMethod.Sequential"))));
                        break;
                    case TestDataType.DataBaseSource:
                        attrList.Add(new CodeAttributeDeclaration("DataSource",
                        new CodeAttributeArgument(new CodePrimitiveExpression(dataInfo.DataProvider)),
                        new CodeAttributeArgument(new CodePrimitiveExpression(dataInfo.ConnectionString)),
                        new CodeAttributeArgument(new CodePrimitiveExpression(dataInfo.DataTable)),
                        new CodeAttributeArgument(new CodeSnippetExpression("DataAccessMethod.Sequential"))));
                        break;
                    case TestDataType.XmlFile:
                        attrList.Add(new CodeAttributeDeclaration("DataSource",
                        new CodeAttributeArgument(new CodeSnippetExpression("\"Microsoft.VisualStudio.TestTools.DataSource.XML\"")),
                        new CodeAttributeArgument(new CodePrimitiveExpression(dataInfo.ConnectionString)),
                        new CodeAttributeArgument(new CodePrimitiveExpression(dataInfo.DataTable)),
                        new CodeAttributeArgument(new CodeSnippetExpression("DataAccessMethod.Sequential"))));
                        break;
                    // The built-in grid needs two attributes. DeploymentItem copies the generated
                    // XML file, by the project-relative path from CreateXMLDataFile, into the test
                    // run folder. DataSource then reads it from |DataDirectory| by file name only,
                    // in table WebAiiBuiltinData; with an XmlFilePath ending in grid.xml the
                    // connection string is |DataDirectory|\grid.xml.
                    case TestDataType.BuiltInGrid:
                        attrList.Add(new CodeAttributeDeclaration("DeploymentItem",
                        new CodeAttributeArgument(new CodePrimitiveExpression(xmlFileName))));
                        attrList.Add(new CodeAttributeDeclaration("DataSource",
                        new CodeAttributeArgument(new CodeSnippetExpression("\"Microsoft.VisualStudio.TestTools.DataSource.XML\"")),
                        new CodeAttributeArgument(new CodePrimitiveExpression("|DataDirectory|\\" + Path.GetFileName(dataInfo.XmlFilePath))),
                        new CodeAttributeArgument(new CodePrimitiveExpression("WebAiiBuiltinData")),
                        new CodeAttributeArgument(new CodeSnippetExpression("DataAccessMethod.Sequential"))));
                        break;
                }
                return attrList;
            }
            catch (Exception ex)
            {
                LogProvider.LogError(Constants.ComponentName, "GenerateDataDrivenAttribute", ex.ToString());
            }
            return new List<CodeAttributeDeclaration>();
        }

        #endregion

        #region Code Helpers

        /// <summary>
        /// A numeric first character first gets an underscore prefix. Letters, digits, underscore
        /// and @ are kept, spaces become underscores, and every other character is dropped. For
        /// example, "2nd step-A" becomes "_2nd_stepA", and an empty name stays empty.
        /// </summary>
        internal static string GetValidVariableName(string currentName)
        {
            // First lets make sure the starting letter is not a number
            // if it is we will just add an _ in front that is valid
            // Note .NET CodeDom does not properly catch this but VS
            // does later when the file is opened. So we are compensating here.
            currentName = AppendLeadingNumbers(currentName);

            StringBuilder finalName = new StringBuilder();

            foreach (char c in currentName)
            {
                if (Char.IsLetter(c) || Char.IsDigit(c)|| c == '_'|| c == '@')
                {
                    finalName.Append(c);
                }
                else if (c == ' ')
                {
                    finalName.Append('_');
                }
            }

            return finalName.ToString();
        }

        /// <summary>
        /// This function ensures that leading numbers are prepended with an _
        /// </summary>
        /// <param name="currentName">current string</param>
        /// <returns>current string if no leading numbers, otherwise 
        ///          a string with the _ prepended.</returns>
        internal static string AppendLeadingNumbers(string currentName)
        {
            // An empty string has no first character to test, so it is returned unchanged.
            if (currentName.Length > 0)
            {
                if (char.IsNumber(currentName[0]))
                {
                    return "_" + currentName;
                }
            }

            return currentName;
        }

     
        private static string CreateXMLDataFile(TestBase test, string xmlString, string fileName)
        {
            try
            {
                // The .xml extension is added only when missing, compared case-insensitively:
                // "grid" becomes "grid.xml" and "grid.XML" is kept.
                if (!fileName.EndsWith(".xml", StringComparison.OrdinalIgnoreCase))
                {
                    fileName += ".xml";
                }
                string relPath = test.Project.GetProjectRelativePath();
                string absPath = test.Project.GetProjectFolder();
                // The file is written under the project folder, and that absolute path is stored
                // in DataInfo.XmlFilePath. The returned value is the same file name joined to the
                // project-relative path, for use in the generated attribute.
                string fileNameWithAbsolutePath = Path.Combine(absPath, fileName); 
                test.DataInfo.XmlFilePath = fileNameWithAbsolutePath;
                File.WriteAllText(fileNameWithAbsolutePath, xmlString);
                return Path.Combine(relPath, fileName);
            }
            catch (Exception ex)
            {
                LogProvider.LogError(Constants.ComponentName, "CreateXMLDataFile", ex.ToString());
            }
            // Failure is logged and an empty path is returned.
            return string.Empty;
        }

        #endregion

        /// <summary>
        /// Returns a new provider that the caller owns. An unrecognized language is logged and
        /// yields null, so the render helpers' calls throw and return an empty string through their
        /// own catch.
        /// </summary>
        private static CodeDomProvider GetLanguageProvider(CodeGenerationLanguage language)
        {
            switch (language)
            {
                case CodeGenerationLanguage.CSharp:
                    return new CSharpCodeProvider();
                case CodeGenerationLanguage.VisualBasic:
                    return new VBCodeProvider();
                default:
                    LogProvider.LogError(Constants.ComponentName, "GetLanguageProvider", 
                        string.Format("Unrecognized language provider '{0}'", language.ToString()));
                    return null;
            }
        }

    }
}
