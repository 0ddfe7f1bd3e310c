using System;
using System.CodeDom.Compiler;
using System.Reflection;
using Microsoft.CSharp;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// A coded step is a method of the test's code-behind class marked with the CodedStep attribute, written the way the
    /// designer writes it (a verbatim description, then the named arguments ConnectToPopup and RequiresSilverlight). The
    /// execution context finds the steps that connect to a pop-up by reading the attribute of each coded step's method.
    /// </summary>
    public class CodedStepTests
    {
        private const string CodeBehind = @"using ArtOfTest.WebAii.Design;

namespace MyProject
{
    public class LoginTest
    {
        [CodedStep(@""Connect to the help pop-up"", ConnectToPopup=true)]
        public void LoginTest_CodedStep()
        {
        }

        [CodedStep(@""Check the chart's legend"", RequiresSilverlight=true)]
        public void LoginTest_CodedStep1()
        {
        }
    }
}";

        [Fact]
        public void CodedStep_AsTheDesignerWritesIt_Compiles_AndTheRunnerReadsWhetherItConnectsToAPopup()
        {
            CompilerParameters parameters = new CompilerParameters { GenerateInMemory = true };
            parameters.ReferencedAssemblies.Add(typeof(CodedStepAttribute).Assembly.Location);
            CompilerResults results;
            using (CSharpCodeProvider provider = new CSharpCodeProvider())
            {
                results = provider.CompileAssemblyFromSource(parameters, CodeBehind);
            }

            Assert.False(results.Errors.HasErrors, results.Errors.Count > 0 ? results.Errors[0].ToString() : null);
            Type test = results.CompiledAssembly.GetType("MyProject.LoginTest", true);

            // read as ExecutionContext.SearchForHtmlDialogDescriptorStep reads it
            CodedStepAttribute[] popupStep = test.GetMethod("LoginTest_CodedStep").GetCustomAttributes(typeof(CodedStepAttribute), true) as CodedStepAttribute[];
            CodedStepAttribute[] silverlightStep = test.GetMethod("LoginTest_CodedStep1").GetCustomAttributes(typeof(CodedStepAttribute), true) as CodedStepAttribute[];

            Assert.Single(popupStep);
            Assert.Equal("Connect to the help pop-up", popupStep[0].Description);
            Assert.True(popupStep[0].ConnectToPopup);
            Assert.False(popupStep[0].RequiresSilverlight);
            Assert.Single(silverlightStep);
            Assert.False(silverlightStep[0].ConnectToPopup);
            Assert.True(silverlightStep[0].RequiresSilverlight);
        }
    }
}
