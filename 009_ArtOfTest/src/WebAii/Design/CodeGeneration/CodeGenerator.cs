using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.CodeDom.Compiler;
using System.Windows.Forms;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Extensibility;
using System.CodeDom;
using Microsoft.VisualBasic;
using ArtOfTest.WebAii.Design.Data;
using System.IO;

namespace ArtOfTest.WebAii.Design.CodeGeneration
{
    /// <summary>
    /// Turns recorded steps and tests into CodeDom trees and formatted C# or Visual Basic source.
    /// On an exception every public method logs it and returns an empty string, null or an empty
    /// result rather than throwing.
    /// </summary>
    internal static class CodeGenerator
    {
        #region Methods

        /// <summary>
        /// Generates the code for a single automation step
        /// </summary>
        /// <param name="step">The step to generate code for</param>
        /// <param name="lang">The language to generate</param>
        /// <returns>The generated code</returns>
        internal static string GenerateStepCode(AutomationStep step, CodeGenerationLanguage lang)
        {
            try
            {
                // CodedStep mode is set before ToCode so the step generates as a standalone coded
                // step. GenerateTestMethod uses OneWay instead.
                step.AutoStep.CodeGenMode = CodeGenMode.CodedStep;

                // Give the step a fresh method to add its statements to
                step.AutoStep.TestMethod = CreateTestMethod(CodeGenerationTestTemplateType.GenericMethod);

                // Create the statements
                step.AutoStep.ToCode();
                // The flag is reset after generation so the next ToCode on this step can emit its
                // wait again.
                step.AutoStep.WaitGenerated = false;

                return GenerateCodeFromStatements(lang, step.AutoStep.TestMethod.Statements);
            }
            catch (Exception ex)
            {
                Utils.LogError(ComponentType.CodeGeneration, "GenerateStepCode", ex.ToString());
            }
            return string.Empty;
        }

        /// <summary>
        /// Previews the code for a selected test (Create CodeDom tree)
        /// </summary>
        /// <param name="codeMember"></param>
        /// <param name="codeType"></param>
        /// <returns></returns>
        internal static string GenerateCodeString(CodeMemberMethod codeMember, CodeType codeType)
        {
            try
            {
                // Create the options and set the brackets to appear on a new line
                CodeGeneratorOptions Options = new CodeGeneratorOptions();
                // "C" puts opening braces on their own line. Block keeps them on the same line.
                Options.BracingStyle = "C"; // Try using C, if it fails use Block.  Difference is on creating new line or staying same line.
                Options.BlankLinesBetweenMembers = true;
                // Each indent level is eight spaces.
                Options.IndentString = new string(' ', 8); // 8 spaces
                Options.ElseOnClosing = true; // Puts Else in line with close bracket

                StringBuilder b = new StringBuilder();
                // Both language branches write into this builder, and its contents are what gets
                // returned.
                StringWriter target = new StringWriter(b);

                // Set the language for the provider

                if (codeType == CodeType.CSharp)
                {
                    // Call to the CSharp provider to create the code from the method object
                    Microsoft.CSharp.CSharpCodeProvider cs2 = new Microsoft.CSharp.CSharpCodeProvider();
                    cs2.GenerateCodeFromMember(codeMember, target, Options);
                    target.Close();
                    cs2.Dispose();
                }
                else
                {
                    Microsoft.VisualBasic.VBCodeProvider vs2 = new Microsoft.VisualBasic.VBCodeProvider();
                    vs2.GenerateCodeFromMember(codeMember, target, Options);
                    target.Close();
                    vs2.Dispose();
                }

                // Return string containing the code
                return b.ToString();
            }
            catch (Exception ex)
            {
                Utils.LogError(ComponentType.CodeGeneration, "GenerateCodeString", ex.ToString());
            }
            return string.Empty;
        }

        /// <summary>
        /// Creates a method based on the code template
        /// </summary>
        /// <param name="template">Code Template</param>
        /// <returns>CodeMethod</returns>
        private static CodeMemberMethod CreateTestMethod(CodeGenerationTestTemplateType template)
        {
            // GenericMethod is the only template handled. Any other value returns null, and ToCode
            // would then fail on the null TestMethod.
            switch (template)
            {
                case CodeGenerationTestTemplateType.GenericMethod:                
                    return new CodeMemberMethod();                               
            }

            // Should never reach
            return null;
        }

        internal static string GenerateCodeFromStatements(CodeGenerationLanguage language, System.CodeDom.CodeStatementCollection statements)
        {
            try
            {
                // A null provider, which comes from an unrecognized language, throws in the loop
                // below. That exception is caught and an empty string is returned.
                CodeDomProvider provider = GetLanguageProvider(language);
                
                StringBuilder b = new StringBuilder();
                StringWriter target =new StringWriter(b);

                // Try using C, if it fails use Block.  Difference is on creating new line or staying same line.
                // Create the options and set the brackets to appear on a new line
                System.CodeDom.Compiler.CodeGeneratorOptions options = new System.CodeDom.Compiler.CodeGeneratorOptions();
                options.BracingStyle = "C";
                options.BlankLinesBetweenMembers = true;
                options.IndentString = new string(' ', 8);
                options.ElseOnClosing = true;

                // Each statement is written in order into one buffer, so the result is the body
                // text only, with no method signature.
                foreach (CodeStatement statement in statements)
                    provider.GenerateCodeFromStatement(statement, target, options);

                return target.ToString();
            }
            catch (Exception ex)
            {
                Utils.LogError(ComponentType.CodeGeneration, "GenerateCodeFromStatements", ex.ToString());
            }
            return string.Empty;
        }

        internal static string GenerateCodeFromExpression(CodeGenerationLanguage language, CodeExpression expression)
        {
            try
            {
                // Get the provider to create the code from the expression
                CodeDomProvider provider = GetLanguageProvider(language);

                StringBuilder b = new StringBuilder();
                StringWriter target = new StringWriter(b);

                // Try using C, if it fails use Block.  Difference is on creating new line or staying same line.
                // Create the options and set the brackets to appear on a new line
                System.CodeDom.Compiler.CodeGeneratorOptions options = new System.CodeDom.Compiler.CodeGeneratorOptions();
                options.BracingStyle = "C";
                options.BlankLinesBetweenMembers = true;
                options.IndentString = new string(' ', 8);
                options.ElseOnClosing = true;

                provider.GenerateCodeFromExpression(expression, target, options);

                return target.ToString();
            }
            catch (Exception ex)
            {
                Utils.LogError(ComponentType.CodeGeneration, "GenerateCodeFromExpression", ex.ToString());
            }
            return string.Empty;
        }

        /// <summary>
        /// A new provider is created on every call. Unknown languages are logged and give null.
        /// </summary>
        private static CodeDomProvider GetLanguageProvider(CodeGenerationLanguage language)
        {
            switch (language)
            {
                case CodeGenerationLanguage.CSharp:
                    return new Microsoft.CSharp.CSharpCodeProvider();                   

                case CodeGenerationLanguage.VisualBasic:
                    return new Microsoft.VisualBasic.VBCodeProvider();

                default:
                    Utils.LogError(ComponentType.CodeGeneration, "GetLanguageProvider", string.Format("Unrecognized language provider '{0}'", language.ToString()));
                    return null;
            }
        }

        /// <summary>
        /// Generates the find param attriubte code based on a findparam
        /// </summary>
        /// <param name="findParam"></param>
        /// <returns></returns>
        internal static CodeAttributeDeclaration GenerateFindParamAttributeCode(FindParam findParam, ElementDescriptor descriptor)
        {
            try
            {
                // The generated attribute has the form [FindParam(friendlyName, FindType.X,
                // locatorValue?, "name=value"..., TestRegionId=..., frameKey=value)].
                CodeTypeReference FindParamReference = new CodeTypeReference("FindParam");
                List<CodeAttributeArgument> arguments = new List<CodeAttributeArgument>();
                arguments.Add(new CodeAttributeArgument(new CodePrimitiveExpression(descriptor.FindInfo.FriendlyName)));
                // Add type
                arguments.Add(GenerateFindParamTypeCode(findParam.Type));

                // Determine what type it was
                switch (findParam.Type)
                {
                    // Location writes an empty string in the position where other types write
                    // their locator value, so argument positions stay aligned with how FindParam
                    // parses them.
                    case FindType.Location:
                        // Need a place holder for IFrame,TopOffset, LeftOffset
                        // This needs to be consistent in the FindParam.cs file in case new locators get added
                        arguments.Add(new CodeAttributeArgument(new CodePrimitiveExpression(string.Empty)));
                        break;
                    case FindType.Custom:
                        arguments.Add(new CodeAttributeArgument(new CodePrimitiveExpression(findParam.ContentValue)));
                        break;
                    case FindType.DomTraversal:
                        arguments.Add(new CodeAttributeArgument(new CodePrimitiveExpression(findParam.NodeIndexPath)));
                        break;
                    case FindType.UniqueTag:
                        // Written as "tag:index". For example, tag "div" with index 3 becomes
                        // "div:3".
                        arguments.Add(new CodeAttributeArgument(new CodePrimitiveExpression(findParam.TagName + ":" + findParam.TagIndex)));
                        break;
                    case FindType.XPath:
                        arguments.Add(new CodeAttributeArgument(new CodePrimitiveExpression(findParam.XPath)));
                        break;
                }

                // Generate find params
                foreach (iAttribute attribute in findParam.Attributes)
                    arguments.Add(GenerateiAttributeCode(attribute, false));

                // Generate partial params
                foreach (iAttribute attribute in findParam.PartialAttributes)
                    arguments.Add(GenerateiAttributeCode(attribute, true));

                // Add Region name if there is one
                if (descriptor.HasRegion)
                    arguments.Add(new CodeAttributeArgument("TestRegionId", new CodePrimitiveExpression(descriptor.Region.FriendlyName)));

                if (descriptor.Frame != null)
                {
                    string keyValueName;
                    // GetIndexer returns both the named-argument key and its value, so the frame
                    // can be identified by whichever indexer it uses.
                    object value = descriptor.Frame.FrameInfo.GetIndexer(out keyValueName);
                    arguments.Add(new CodeAttributeArgument(keyValueName, new CodePrimitiveExpression(value)));
                }


                CodeAttributeDeclaration findParamAttribute = new CodeAttributeDeclaration(
                    FindParamReference, arguments.ToArray());

                return findParamAttribute;
            }
            catch (Exception ex)
            {
                Utils.LogError(ComponentType.CodeGeneration, "GenerateFindParamAttributeCode", ex.ToString());
            }
            return null;
        }

        /// <summary>
        /// Produces "name=value". Partial attributes produce "name=~value". For example, id and btn
        /// become "id=btn" or "id=~btn".
        /// </summary>
        internal static CodeAttributeArgument GenerateiAttributeCode(iAttribute attribute, bool partial)
        {
            return new CodeAttributeArgument(new CodePrimitiveExpression(attribute.Name + "=" + (partial ? "~" : string.Empty) + attribute.Value));
        }       

        internal static CodeAttributeArgument GenerateFindParamTypeCode(FindType findtype)
        {
            // Emitted as a type-reference expression, so the output is FindType.X rather than a
            // quoted string.
            CodeTypeReferenceExpression codeReference = new CodeTypeReferenceExpression(string.Format("FindType.{0}", findtype.ToString()));

            return new CodeAttributeArgument(codeReference);
        }

        /// <summary>
        /// This will create a method object from a test object
        /// </summary>
        /// <param name="test"></param>
        /// <returns></returns>
        internal static CodeMemberMethod GenerateTestMethod(Test test, CodeType codeType, UnitTestType unitTestType, bool codePreview)
        {
            try
            {
                List<string> findparamNames = new List<string>();
                CodeMemberMethod method = new CodeMemberMethod();

                // Each generated method is laid out in this order: the description comment, test
                // attributes, data-source attributes, browser launch, dialog handler setup, dialog
                // monitor start, then the steps with a find-param attribute for each element.
                method.Comments.Add(new CodeCommentStatement(new CodeComment(test.Description)));                
                method.Attributes = MemberAttributes.Public | MemberAttributes.Final;
                // Only spaces are removed. Other characters that are invalid in identifiers stay
                // in the name.
                method.Name = test.Name.Replace(" ", string.Empty);
                method.ReturnType = new CodeTypeReference(typeof(void));

                // Generate Unit test type
                if (unitTestType == UnitTestType.VisualStudioTeamSystem)
                    method.CustomAttributes.Add(new CodeAttributeDeclaration("TestMethod"));
                else
                    method.CustomAttributes.Add(new CodeAttributeDeclaration("Test"));

                // if Codedui and the test used datadriven then add the data driven attributes
                if (codePreview == false && test.IsDataDriven && test.IsDataEnabled)
                {
                    foreach (CodeAttributeDeclaration attributeDeclaration in GenerateDataDrivenAttribute(test.DataInfo))
                        method.CustomAttributes.Add(attributeDeclaration);                    
                }


                // Need this for the vb.net code to not be highlighted
                method.Statements.Add(new CodeCommentStatement("Launch an instance of the browser"));
                // A snippet is used, so the line is emitted verbatim in both languages. No
                // semicolon is added here.
                method.Statements.Add(new CodeExpressionStatement(new CodeSnippetExpression("Manager.LaunchNewBrowser()")));

                // Setup flag so elements return result in FindFailedException
                method.Statements.Add(new CodeExpressionStatement(new CodeSnippetExpression(
                        "Manager.Elements.ReturnElementProxyWhenNotFound =" +
                        (codeType == CodeType.CSharp ? "true" : "True"))));

                method.Statements.Add(new CodeSnippetStatement("\r"));


                // Check if any of the steps require the dialog handler
                bool DialogHandlerRequired = false;
                // Every dialog handler step emits its initialization before any step code runs.
                // The monitor is then started once, after all of them.
                foreach (AutomationStep step in test.Steps)
                {
                    if (step.AutoStep is IntrinsicTranslators.Descriptors.DialogHandlerDescriptor)
                    {
                        // Override the method for our generate statetments to work
                        step.AutoStep.TestMethod = method;

                        // Create the statements
                        ((IntrinsicTranslators.Descriptors.DialogHandlerDescriptor)step.AutoStep).ToCodeInit();
                        step.AutoStep.WaitGenerated = false;

                        // Add a blank statement to make it look better                                    
                        method.Statements.Add(new CodeSnippetStatement("\r"));

                        // Only enable stating the dialog handler once
                        DialogHandlerRequired = true;
                    }
                }

                // Append start session call
                if (DialogHandlerRequired)
                {
                    method.Statements.Add(new CodeCommentStatement("Start Dialog Monitoring"));
                    // Create the statement
                    CodeMethodInvokeExpression invokeExpression  = new CodeMethodInvokeExpression(new CodeSnippetExpression("Manager.DialogMonitor"),"Start");
                    CodeExpressionStatement statements = new CodeExpressionStatement( invokeExpression);
                    method.Statements.Add(statements);                    
                    // Add a blank statement to make it look better
                    method.Statements.Add(new CodeSnippetStatement("\r"));
                }

                // Steps are emitted in recorded order. Each element's FindParam attribute is added
                // to the method, and duplicate names are not checked.
                foreach (AutomationStep step in test.Steps)
                {
                    // Steps should be customized so they do not include a wait with each one
                    // Only way to do this is to set the environment mode to one way generate
                    // so that in the base class it won't setup wait statements.
                    step.AutoStep.CodeGenMode = CodeGenMode.OneWay;

                    foreach (ElementDescriptor element in step.AutoStep.ElementDescriptors.Values)
                    {
                        // Attributes are only added when the project setting chooses
                        // attribute-based identification.
                        if (test.Project.UserSettings.GeneratedElementIdentificationType == ElementGenerationTypes.Attributes)
                        {
                            // Build the attributes, we dont need to add anything to the descriptor
                            method.CustomAttributes.Add(GenerateFindParamAttributeCode(element.FindInfo.FindParam, element));
                            findparamNames.Add(element.FindInfo.FriendlyName);
                        }
                    }

                    // Override the method for when we add statements the will be added to our
                    // test method.
                    step.AutoStep.TestMethod = method;

                    // Create the statements
                    step.AutoStep.ToCode();
                    step.AutoStep.WaitGenerated = false;

                    // Add a blank statement to make it look better
                    method.Statements.Add(new CodeSnippetStatement("\r"));
                }
                
                return method;
            }
            catch (Exception ex)
            {
                Utils.LogError(ComponentType.CodeGeneration, "GenerateTestMethod", ex.ToString());
            }

            // On failure this returns an empty method rather than null, so callers can render it
            // without a null check.
            return new CodeMemberMethod();
        }

        /// <summary>
        /// This methods generates the DataDriven information
        /// </summary>
        /// <param name="dataInfo"></param>
        internal static List<CodeAttributeDeclaration> GenerateDataDrivenAttribute(DataInfo dataInfo)
        {
            try
            {
                List<CodeAttributeDeclaration> codeattributes = new List<CodeAttributeDeclaration>();
                // Determine what type of datasource we need to work with
                // Sequential access was chosen in all cases because in WebAii we do not record 
                // and advance. We just pass the current iteration information to the code template
                // and allow the user to decide how to get the actual current iteration information
                switch (dataInfo.DataType)
                {
                    // The built-in grid is deployed as a generated XML file and read from
                    // |DataDirectory| under that file's name, with the table named
                    // WebAiiBuiltinData.
                    case TestDataType.BuiltInGrid:                        

                        codeattributes.Add(
                            new CodeAttributeDeclaration(
                                new CodeTypeReference("DeploymentItem"),
                                new CodeAttributeArgument[] { new CodeAttributeArgument(
                                    new CodePrimitiveExpression(dataInfo.GenerateXMLDocument()))} ));                        

                        codeattributes.Add(
                            new CodeAttributeDeclaration(
                                new CodeTypeReference("DataSource"),
                                new CodeAttributeArgument[] { 
                                    new CodeAttributeArgument(
                                        new CodeSnippetExpression("\"Microsoft.VisualStudio.TestTools.DataSource.XML\"")),
                                    new CodeAttributeArgument(
                                        new CodePrimitiveExpression(@"|DataDirectory|\" + Path.GetFileName(dataInfo.XmlFilePath))),
                                    new CodeAttributeArgument(
                                        new CodePrimitiveExpression("WebAiiBuiltinData")),
                                    new CodeAttributeArgument(new CodeSnippetExpression("DataAccessMethod.Sequential"))                                    
                                    }));

                        break;
                    case TestDataType.CSVFile:

                        codeattributes.Add(
                            new CodeAttributeDeclaration(
                                new CodeTypeReference("DataSource"),
                                new CodeAttributeArgument[] { 
                                    new CodeAttributeArgument(
                                        new CodeSnippetExpression("\"Microsoft.VisualStudio.TestTools.DataSource.CSV\"")),
                                    new CodeAttributeArgument(
                                        new CodePrimitiveExpression(dataInfo.ConnectionString)),
                                    new CodeAttributeArgument(
                                        new CodePrimitiveExpression(dataInfo.DataTable)),
                                    new CodeAttributeArgument(new CodeSnippetExpression("DataAccessMethod.Sequential"))                                    
                                    }));

                        break;
                    case TestDataType.DataBaseSource:

                        codeattributes.Add(
                            new CodeAttributeDeclaration(
                                new CodeTypeReference("DataSource"),
                                new CodeAttributeArgument[] { 
                                    new CodeAttributeArgument(
                                        new CodePrimitiveExpression(dataInfo.DataProvider)),
                                    new CodeAttributeArgument(
                                        new CodePrimitiveExpression(dataInfo.ConnectionString)),
                                    new CodeAttributeArgument(
                                        new CodePrimitiveExpression(dataInfo.DataTable)),
                                    new CodeAttributeArgument(new CodeSnippetExpression("DataAccessMethod.Sequential"))                                    
                                    }));

                        break;
                    case TestDataType.XmlFile:

                        codeattributes.Add(
                            new CodeAttributeDeclaration(
                                new CodeTypeReference("DataSource"),
                                new CodeAttributeArgument[] { 
                                    new CodeAttributeArgument(
                                        new CodeSnippetExpression("\"Microsoft.VisualStudio.TestTools.DataSource.XML\"")),
                                    new CodeAttributeArgument(
                                        new CodePrimitiveExpression(dataInfo.ConnectionString)),
                                    new CodeAttributeArgument(
                                        new CodePrimitiveExpression(dataInfo.DataTable)),
                                    new CodeAttributeArgument(new CodeSnippetExpression("DataAccessMethod.Sequential"))                                    
                                    }));

                        break;
                    // Tests with no data source get an empty attribute list.
                    case TestDataType.None:
                        break;
                }
                return codeattributes;
            }
            catch (Exception ex)
            {
                Utils.LogError(ComponentType.CodeGeneration, "GenerateDataDrivenAttribute", ex.ToString());
            }
            return new List<CodeAttributeDeclaration>();
        }

        /// <summary>
        /// This method will check if the current name is a valid variable name.
        /// If it is not a valid variable name, modifications will be made to make 
        /// it a valid name. The new name will be returned.
        /// 
        /// Valid variable names contain characters in (a-z or A-Z),(0-9),_.
        /// Valid variable names do not start with numbers
        /// </summary>
        /// <param name="currentName">The name to check and fix if necessary.</param>
        /// <returns>The valid name that can be used for a variable.</returns>
        internal static string GetValidVariableName(string currentName)
        {
            //"password is not to be shown FIX"
            // will be translated into
            // "password_is_not_to_be_shown_FIX"

            // Names cannot start with a number, so add an underscore if it does
            currentName = AppendLeadingNumbers(currentName);

            // We need to make sure the new name does not have spaces 
            StringBuilder newName = new StringBuilder();

            // Letters, digits, '_' and '@' are kept, spaces become '_', and every other character
            // is dropped. For example, "a-b c" becomes "ab_c".
            foreach (char currentChar in currentName)
            {
                if (char.IsLetter(currentChar) || char.IsDigit(currentChar) ||
                    currentChar == '_' || currentChar == '@')
                {
                    newName.Append(currentChar);
                }
                else if (currentChar == ' ')
                    newName.Append('_');
            }

            return newName.ToString();
        }

        /// <summary>
        /// Appends an underscore to the beginning of a string which begins with a number
        /// </summary>
        /// <param name="currentName"></param>
        /// <returns></returns>
        internal static string AppendLeadingNumbers(string currentName)
        {
            // An empty name returns unchanged, so GetValidVariableName can return an empty string.
            if (currentName.Length > 0 && char.IsNumber(currentName[0]))
                return "_" + currentName;

            return currentName;
        }

        #endregion
    }
}
