/*
 * Turns recorded test steps into CodeDOM test methods and renders CodeDOM methods, statements or
 * expressions as C# or Visual Basic source text. The two GenerateTestMethod overloads differ only
 * in a delegate that writes launch statements for a WPF application or a browser. Both pass it to
 * GenerateTestMethodInt, which builds the method in a fixed order: the framework attribute, any
 * data source attributes, the delegate's statements, per-step init code, once-per-type init code,
 * and then each enabled step's own code. A step writes into whatever method is assigned to its
 * AutoStep.TestMethod, so that property must be set before ToCode is called. The generating and
 * rendering methods catch exceptions, report them through TraceInfo and return an empty string,
 * list or method instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using System.Text;

using Microsoft.VisualBasic;
using Microsoft.CSharp;

using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Data;
using ArtOfTest.WebAii.Design.ProjectModel;

namespace ArtOfTest.Common.Design.CodeGeneration
{
    /// <summary>
    /// Generates code for Web Tests
    /// </summary>
    internal static class CodeGenerator
    {
        /// <summary>
        /// Produces the source text for a single step on its own, such as a coded-step preview,
        /// without building a whole test.
        /// </summary>
        internal static string GenerateStepCode(AutomationStepBase step, CodeGenerationLanguage lang)
        {
            try
            {
                // The mode is set before ToCode so the step generates in coded-step form rather
                // than the OneWay form used when a whole test is generated.
                step.AutoStep.CodeGenMode = CodeGenMode.CodedStep;
                // The throwaway method has no unit test attribute and an empty name, because
                // GetValidVariableName leaves an empty string empty; only its statements are used.
                var testMethod = CodeGenerator.CreateTestMethod(
                    UnitTestType.None,
                    "",
                    ""
                    );

                // ToCode writes into the method held by TestMethod, so it must point at the fresh
                // method before the call.
                step.AutoStep.TestMethod = testMethod;
                step.AutoStep.ToCode();
                // WaitGenerated is reset after generation, as in the main loop of
                // GenerateTestMethodInt, so a later generation pass starts from false.
                step.AutoStep.WaitGenerated = false;

                // Only the statement bodies are rendered, so the result has no signature or braces
                // around it.
                return CodeGenerator.GenerateCodeFromStatements(lang, step.AutoStep.TestMethod.Statements);
            }
            catch (Exception ex)
            {
                TraceInfo.Error.ReportException(ex, Constants.ComponentName);
            }

            return string.Empty;
        }


        /// <summary>
        /// Renders a complete member, including its comments, attributes and signature, using the
        /// same formatting options as the statement and expression renderers.
        /// </summary>
        internal static string GenerateCodeString(CodeMemberMethod codeMember, CodeGenerationLanguage codeLanguage)
        {
            try
            {
                var options = new CodeGeneratorOptions();
                // "C" bracing puts each brace on its own line, and the indent is eight spaces.
                options.BracingStyle = "C";
                options.BlankLinesBetweenMembers = true;
                options.IndentString = "        ";
                options.ElseOnClosing = true;

                var sb = new StringBuilder();

                var sw = new StringWriter(sb);
                // For an unrecognized language the provider is null, so the next call throws and
                // the catch returns an empty string.
                var provider = CodeGenerator.GetLanguageProvider(codeLanguage);
                provider.GenerateCodeFromMember(codeMember, sw, options);
                sw.Close();
                provider.Dispose();
                return sb.ToString();
            }
            catch (Exception ex)
            {
                TraceInfo.Error.ReportException(ex, Constants.ComponentName);
            }

            return string.Empty;
        }


        /// <summary>
        /// Every statement is written to the same writer in collection order, so the output is one
        /// continuous block of code with no enclosing method.
        /// </summary>
        internal static string GenerateCodeFromStatements(
             CodeGenerationLanguage language,
             CodeStatementCollection statements
            )
        {
            try
            {
                var languageProv = GetLanguageProvider(language);

                // No options are shared between calls; each renderer builds its own identical set.
                var sw = new StringWriter(new StringBuilder());
                var options = new CodeGeneratorOptions();
                options.BracingStyle = "C";
                options.BlankLinesBetweenMembers = true;
                options.IndentString = "        ";
                options.ElseOnClosing = true;

                foreach (CodeStatement state in statements)
                {
                    languageProv.GenerateCodeFromStatement(state, sw, options);
                }

                return sw.ToString();
            }
            catch (Exception ex)
            {
                TraceInfo.Error.ReportException(ex, Constants.ComponentName);
            }

            return string.Empty;
        }

        /// <summary>
        /// Renders one expression with no trailing terminator or newline, which suits embedding it
        /// inside other text.
        /// </summary>
        internal static string GenerateCodeFromExpression(
             CodeGenerationLanguage language,
             CodeExpression expression
            )
        {
            try
            {
                var languageProv = GetLanguageProvider(language);

                var sw = new StringWriter(new StringBuilder());
                var options = new CodeGeneratorOptions();

                options.BracingStyle = "C";
                options.BlankLinesBetweenMembers = true;
                options.IndentString = "        ";
                options.ElseOnClosing = true;
                languageProv.GenerateCodeFromExpression(expression, sw, options);

                return sw.ToString();
            }
            catch (Exception ex)
            {
                TraceInfo.Error.ReportException(ex, Constants.ComponentName);
            }

            return string.Empty;
        }

        /// <summary>
        /// Shared body of both GenerateTestMethod overloads; techSpecificInitialization inserts the
        /// technology-specific launch statements at a fixed point in the method.
        /// </summary>
        private static CodeMemberMethod GenerateTestMethodInt(
            Test test,
            CodeGenerationLanguage codeLanguage,
            UnitTestType unitTestType,
            bool codePreview,
            string dataFileName,
            out List<string> requiredReferences,
            Action<CodeMemberMethod> techSpecificInitialization
            )
        {
            // The out list is assigned before the try, so on failure the caller still receives the
            // references gathered up to the exception.
            requiredReferences = new List<string>();
            try
            {
                var testMethod = CodeGenerator.CreateTestMethod(
                    unitTestType,
                    test.Name,
                    test.Description
                    );

                // If test is data driven Create the atribute to call the DataDriven test.
                // Else leave it as is.
                if (!codePreview && test.IsDataDriven && test.IsDataEnabled)
                {
                    // This branch runs only for a real build of a test that is both data driven
                    // and enabled for data; previews never write a data file.
                    string path = null;
                    // Only the built-in grid needs a file written to disk; for other data types
                    // path stays null, and the attribute cases for those types do not read it.
                    if (test.DataInfo.DataType == TestDataType.BuiltInGrid)
                    {
                        path = CodeGenerator.CreateXMLDataFile(test,
                            test.DataInfo.GenerateXMLDocument(), dataFileName);
                    }

                    var attrs = CodeGenerator.GenerateDataDrivenAttribute(test.DataInfo, path);
                    foreach (CodeAttributeDeclaration attr in attrs)
                    {
                        testMethod.CustomAttributes.Add(attr);
                    }
                }

                // References are gathered from every step, disabled ones included, with duplicates
                // dropped and first-seen order kept.
                foreach (AutomationStepBase step in test.Steps)
                {
                    foreach (string toAdd in step.AutoStep.RequiredAssemblyReferences)
                    {
                        if (!requiredReferences.Contains(toAdd))
                            requiredReferences.Add(toAdd);
                    }
                }
                // Launch statements are added before any init code, so the application or browser
                // is started before steps use it.
                techSpecificInitialization(testMethod);
                //generate init code for Init step types
                foreach (AutomationStepBase step in test.Steps)
                {
                    // Per-step init code is emitted for every step that implements the interface,
                    // enabled or not, each followed by a blank-line snippet.
                    if (step.AutoStep is IGeneratePreTestInitCode)
                    {
                        step.AutoStep.TestMethod = testMethod;
                        ((IGeneratePreTestInitCode)step.AutoStep).ToCodeInit(testMethod);
                        step.AutoStep.TestMethod.Statements.Add(new CodeSnippetStatement("\r"));
                    }
                }

                //generate init code step once for a step types in test
                var steps = new Dictionary<Type, object>();
                foreach (AutomationStepBase step in test.Steps)
                {
                    // The type test, the cast and the dictionary key all use step.AutoStep.
                    if (step.AutoStep is IGeneratePreTestInitCodeOnce)
                    {
                        // Each step receives a snapshot of the once-init step types seen before
                        // it. For steps A1, B1, A2 the lists are [], [A] and [A, B], so A2 can
                        // tell that its type's init code was already written.
                        var requiredInitSteps = new ReadOnlyCollection<Type>(new List<Type>(steps.Keys));
                        ((IGeneratePreTestInitCodeOnce)step.AutoStep).ToCodeInitOnce(requiredInitSteps, testMethod);
                        // The dictionary serves only as a set of types; its values are always
                        // null.
                        steps[step.AutoStep.GetType()] = null;
                    }
                }

                foreach (AutomationStepBase step in test.Steps)
                {
                    // Every step is switched to OneWay mode, including disabled steps that
                    // generate nothing here.
                    step.AutoStep.CodeGenMode = CodeGenMode.OneWay;

                    // Only enabled steps contribute statements, each separated by a blank-line
                    // snippet.
                    if (step.Enabled)
                    {
                        step.AutoStep.TestMethod = testMethod;
                        step.AutoStep.ToCode();
                        step.AutoStep.WaitGenerated = false;
                        testMethod.Statements.Add(new CodeSnippetStatement("\r"));
                    }
                }

                return testMethod;

            }
            catch (Exception ex)
            {
                TraceInfo.Error.ReportException(ex, Constants.ComponentName);
            }

            // On failure an unnamed empty method is returned rather than null.
            return new CodeMemberMethod();
        }

        /// <summary>
        /// Generates a WPF test method; a non-empty wpfAppPath adds a LaunchNewApplication call at
        /// the start of the method body.
        /// </summary>
        internal static CodeMemberMethod GenerateTestMethod(
            Test test,
            CodeGenerationLanguage codeLanguage,
            UnitTestType unitTestType,
            bool codePreview,
            string dataFileName,
            out List<string> requiredReferences,
            string wpfAppPath
            )
        {
            Action<CodeMemberMethod> wpfInitialize = (testMethod) =>
            {
                if (!string.IsNullOrEmpty(wpfAppPath))
                {
                    testMethod.Statements.Add(new CodeCommentStatement("Launch the application"));
                    // Adding an expression to a statement collection wraps it in an expression
                    // statement, so this becomes Manager.LaunchNewApplication("path") followed by
                    // a terminator.
                    testMethod.Statements.Add(new CodeMethodInvokeExpression(
                        new CodeVariableReferenceExpression("Manager"),
                        "LaunchNewApplication",
                        new CodePrimitiveExpression(wpfAppPath)));
                    testMethod.Statements.Add(
                        new CodeSnippetStatement("\r"));
                }
            };
            return GenerateTestMethodInt(test, codeLanguage, unitTestType,
                codePreview, dataFileName, out requiredReferences, wpfInitialize);
        }

        /// <summary>
        /// Generates a web test method; the delegate can enable Silverlight and can launch a
        /// browser before the step code.
        /// </summary>
        internal static CodeMemberMethod GenerateTestMethod(
            Test test,
            CodeGenerationLanguage codeLanguage,
            UnitTestType unitTestType,
            bool codePreview,
            string dataFileName,
            out List<string> requiredReferences,
            bool launchBrowser
            )
        {
            // The lambda captures test and launchBrowser and runs only when GenerateTestMethodInt
            // calls it, after references are collected.
            Action<CodeMemberMethod> webInitialize = (testMethod) =>
            {
                // A single step of Silverlight technology is enough to emit the setting for the
                // whole test.
                if (test.Steps.Any(step => step.AutoStep.TechnologyType == TechnologyType.Silverlight))
                {
                    testMethod.Statements.Add(new CodeCommentStatement("Enable Silverlight testing"));
                    testMethod.Statements.Add(
                        new CodeSnippetExpression("Manager.Settings.EnableSilverlight = true"));
                    testMethod.Statements.Add(
                        new CodeSnippetStatement("\r"));
                }
                if (launchBrowser)
                {
                    testMethod.Statements.Add(new CodeCommentStatement("Launch an instance of the browser"));
                    // Snippet text is emitted verbatim, so this call reads the same in C# and
                    // Visual Basic.
                    testMethod.Statements.Add(
                        new CodeExpressionStatement(new CodeSnippetExpression("Manager.LaunchNewBrowser()")));
                    testMethod.Statements.Add(
                        new CodeSnippetStatement("\r"));
                }
            };
            return GenerateTestMethodInt(test, codeLanguage, unitTestType,
                codePreview, dataFileName, out requiredReferences, webInitialize);
        }

        /// <summary>
        /// Create a new CodeMemberMethod with the specific template and name.
        /// </summary>
        /// <param name="template"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        private static CodeMemberMethod CreateTestMethod(
            UnitTestType template,
            string name,
            string description
            )
        {
            var testMethod = new CodeMemberMethod();

            // The description becomes a comment on the method even when it is empty.
            testMethod.Comments.Add(new CodeCommentStatement(new CodeComment(description)));
            // Public plus Final yields a public method that is not virtual.
            testMethod.Attributes = MemberAttributes.Public | MemberAttributes.Final;
            // The test name is sanitized here, so for example "1st Login" becomes "_1st_Login".
            testMethod.Name = GetValidVariableName(name);
            testMethod.ReturnType = new CodeTypeReference(typeof(void));
            // UnitTestType.None and any value not listed add no attribute; MbUnit and NUnit share
            // the Test attribute.
            switch (template)
            {
                case UnitTestType.MbUnit:
                case UnitTestType.NUnit:
                    testMethod.CustomAttributes.Add(new CodeAttributeDeclaration("Test"));
                    break;
                case UnitTestType.XUnit:
                    testMethod.CustomAttributes.Add(new CodeAttributeDeclaration("Fact"));
                    break;
                case UnitTestType.VS:
                    testMethod.CustomAttributes.Add(new CodeAttributeDeclaration("TestMethod"));
                    break;
            }

            return testMethod;
        }

        /// <summary>
        /// Generate the DataDriven attribute.
        /// </summary>
        /// <param name="dataInfo"></param>
        /// <param name="xmlFileName"></param>
        /// <returns></returns>
        internal static List<CodeAttributeDeclaration> GenerateDataDrivenAttribute(DataInfo dataInfo, string xmlFileName)
        {

            // Turns the test's data binding into unit test attributes: a DeploymentItem for
            // file-based sources plus a DataSource read sequentially.
            try
            {
                List<CodeAttributeDeclaration> results = new List<CodeAttributeDeclaration>();

                switch (dataInfo.DataType)
                {
                    // For the built-in grid, xmlFileName is the project-relative path returned by
                    // CreateXMLDataFile.
                    case TestDataType.BuiltInGrid:
                        results.Add(
                               new CodeAttributeDeclaration(
                                    new CodeTypeReference("DeploymentItem"),
                                    new CodeAttributeArgument(new CodePrimitiveExpression(xmlFileName))));
                        // This reads XmlFilePath, which CreateXMLDataFile sets just before this
                        // method is called; without that call the file name would be stale or
                        // missing. The table name is fixed to "WebAiiBuiltinData".
                        results.Add(
                                new CodeAttributeDeclaration(
                                    new CodeTypeReference("DataSource"),
                                    new CodeAttributeArgument(new CodeSnippetExpression(
                                    "\"Microsoft.VisualStudio.TestTools.DataSource.XML\"")),
                                    new CodeAttributeArgument(new CodePrimitiveExpression(
                                    "|DataDirectory|\\" + Path.GetFileName(dataInfo.XmlFilePath))),
                                    new CodeAttributeArgument(new CodePrimitiveExpression("WebAiiBuiltinData")),
                                    new CodeAttributeArgument(new CodeSnippetExpression("DataAccessMethod.Sequential"))
                                ));
                        break;
                    case TestDataType.CSVFile:
                        results.Add(
                                new CodeAttributeDeclaration(
                                    new CodeTypeReference("DeploymentItem"),
                                    new CodeAttributeArgument(new CodePrimitiveExpression("Data\\" + dataInfo.DataProvider)))
                                );
                        results.Add(
                                new CodeAttributeDeclaration(
                                    new CodeTypeReference("DataSource"),
                                    new CodeAttributeArgument(new CodeSnippetExpression(
                                    "\"Microsoft.VisualStudio.TestTools.DataSource.CSV\"")),
                                    new CodeAttributeArgument(new CodePrimitiveExpression(
                                    "|DataDirectory|\\" + dataInfo.DataProvider)),
                                    new CodeAttributeArgument(new CodePrimitiveExpression(dataInfo.DataProvider)),
                                    new CodeAttributeArgument(new CodeSnippetExpression("DataAccessMethod.Sequential"))
                                ));
                        break;
                    case TestDataType.Excel:

                        results.Add(
                               new CodeAttributeDeclaration(
                                    new CodeTypeReference("DeploymentItem"),
                                    new CodeAttributeArgument(new CodePrimitiveExpression(
                                        "Data\\" + dataInfo.DataProvider))));

                        // Excel data goes through the OLE DB provider with a header row, and the
                        // worksheet comes from DataTable.
                        results.Add(
                                new CodeAttributeDeclaration(
                                    new CodeTypeReference("DataSource"),
                                    new CodeAttributeArgument(new CodeSnippetExpression(
                                    "\"System.Data.OleDb\"")),
                                    new CodeAttributeArgument(new CodePrimitiveExpression(
                                     "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=\"|DataDirectory|\\" + dataInfo.DataProvider + "\";" +
                                                "Extended Properties=\"Excel 12.0 Xml;HDR=YES\"")),
                                    new CodeAttributeArgument(new CodePrimitiveExpression(
                                    dataInfo.DataTable)),
                                    new CodeAttributeArgument(new CodeSnippetExpression("DataAccessMethod.Sequential"))
                                ));
                        break;
                    // Database sources emit no DeploymentItem; the provider name, connection
                    // string and table are passed through unchanged.
                    case TestDataType.DataBaseSource:
                        results.Add(
                               new CodeAttributeDeclaration(
                                    new CodeTypeReference("DataSource"),
                                    new CodeAttributeArgument(new CodePrimitiveExpression(
                                    dataInfo.DataProvider)),
                                    new CodeAttributeArgument(new CodePrimitiveExpression(
                                    dataInfo.ConnectionString)),
                                    new CodeAttributeArgument(new CodePrimitiveExpression(
                                    dataInfo.DataTable)),
                                    new CodeAttributeArgument(new CodeSnippetExpression("DataAccessMethod.Sequential"))
                                ));
                        break;
                    // An external XML file uses its connection string as the file path and emits
                    // no DeploymentItem.
                    case TestDataType.XmlFile:
                        results.Add(
                            new CodeAttributeDeclaration(
                                new CodeTypeReference("DataSource"),
                                new CodeAttributeArgument(new CodeSnippetExpression(
                                "\"Microsoft.VisualStudio.TestTools.DataSource.XML\"")),
                                new CodeAttributeArgument(new CodePrimitiveExpression(
                                    dataInfo.ConnectionString)),
                                new CodeAttributeArgument(new CodePrimitiveExpression(dataInfo.DataTable)),
                                new CodeAttributeArgument(new CodeSnippetExpression("DataAccessMethod.Sequential"))
                            ));
                        break;

                }

                // Data types without a case produce an empty list, so no attribute is added.
                return results;
            }
            catch (Exception ex)
            {
                TraceInfo.Error.ReportException(ex, Constants.ComponentName);
            }

            return new List<CodeAttributeDeclaration>();
        }
        /// <summary>
        /// Make a valid variable name from a string.
        /// It will strip out all non valid characters
        /// and replace them with '_'
        /// </summary>
        /// <param name="currentName"></param>
        /// <returns></returns>
        internal static string GetValidVariableName(string currentName)
        {
            // The first call covers a name that already starts with a digit. The second call
            // covers a digit that becomes first only after a leading character is dropped: "#2go"
            // becomes "2go" in the loop and then "_2go".
            currentName = CodeGenerator.AppendLeadingNumbers(currentName);

            StringBuilder sb = new StringBuilder();
            foreach (char c in currentName)
            {
                // Spaces, '@' and U+02C6 become underscores; any other character that is not a
                // letter, digit or underscore is dropped, so "Login-Test" becomes "LoginTest".
                if (c == ' ' || c == '@' || c == '\u02C6')
                {
                    sb.Append('_');
                }
                else if (Char.IsLetter(c) || Char.IsDigit(c) || c == '_' )
                {
                    sb.Append(c);
                }
            }
            return CodeGenerator.AppendLeadingNumbers(sb.ToString());
        }

        internal static string AppendLeadingNumbers(string currentName)
        {
            // char.IsNumber accepts more than the ASCII digits. An empty string is returned
            // unchanged.
            if (currentName.Length > 0 && char.IsNumber(currentName[0]))
                return "_" + currentName;
            else
                return currentName;
        }
        /// <summary>
        /// Creates an XML data file from a string, and must save file to disk.
        /// </summary>
        /// <param name="test"></param>
        /// <param name="xmlString"></param>
        /// <param name="fileName"></param>
        /// <returns> The file name combined with the project relative path.</returns>
        private static string CreateXMLDataFile(Test test, string xmlString, string fileName)
        {
            try
            {
                // The extension check ignores case, so "data.XML" is kept as it is and "LoginData"
                // becomes "LoginData.xml".
                if (!fileName.EndsWith(".xml", StringComparison.OrdinalIgnoreCase))
                {
                    fileName += ".xml";
                }

                string dataToUse = test.Project.ProjectRelativePath;

                // Write data file
                string absPath = Path.Combine(test.Project.GetProjectFolder(), fileName);
                // Setting XmlFilePath here is what lets GenerateDataDrivenAttribute name the file
                // in its DataSource attribute.
                test.DataInfo.XmlFilePath = absPath;
                // File.WriteAllText replaces any existing file with the same name.
                File.WriteAllText(absPath, xmlString);

                // The return value is relative to the project, for example "Tests\LoginData.xml"
                // when ProjectRelativePath is "Tests", and is used as the DeploymentItem path.
                return Path.Combine(dataToUse, fileName);
            }
            catch (Exception ex)
            {
                TraceInfo.Error.ReportException(ex, Constants.ComponentName);
            }

            // On failure the empty path is logged, and the DeploymentItem attribute is still built
            // from it.
            return string.Empty;
        }
        /// <summary>
        /// Create the codeprovider based on the language enum.
        /// </summary>
        /// <param name="language"></param>
        /// <returns></returns>
        private static CodeDomProvider GetLanguageProvider(CodeGenerationLanguage language)
        {
            // A new provider is created on every call, so callers own its disposal.
            switch (language)
            {
                case CodeGenerationLanguage.CSharp:
                    return new CSharpCodeProvider();
                case CodeGenerationLanguage.VisualBasic:
                    return new VBCodeProvider();
            }
            TraceInfo.Error.WriteLine("{0} - Unrecognized language provider '{1}'", Constants.ComponentName, language);
            // Returning null lets callers fail inside their own try blocks, where the exception is
            // reported and an empty result is returned.
            return null;
        }

    }
}
