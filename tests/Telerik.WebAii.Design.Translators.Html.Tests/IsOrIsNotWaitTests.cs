using System;
using System.CodeDom;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.Common.Design.CodeGeneration;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.TestStudio.Translators.Common.Descriptors.VerificationDescriptors;
using Telerik.TestStudio.Translators.Common.Enums;
using Xunit;

namespace Telerik.WebAii.Design.Translators.Html.Tests
{
    /// <summary>
    /// The wait of an Is/IsNot verification waits for its condition to hold or, for IsNot, not to
    /// hold: the lambda negates it.
    /// </summary>
    public class IsOrIsNotWaitTests
    {
        [Theory]
        [InlineData(SimpleBooleanLogic.Is, CodeGenerationLanguage.CSharp, "c => c.Enabled")]
        [InlineData(SimpleBooleanLogic.IsNot, CodeGenerationLanguage.CSharp, "c => !(c.Enabled)")]
        [InlineData(SimpleBooleanLogic.IsNot, CodeGenerationLanguage.VisualBasic, "Function(c) Not (c.Enabled)")]
        public void The_wait_lambda_follows_is_or_is_not(SimpleBooleanLogic isOrIsNot, CodeGenerationLanguage language, string lambda)
        {
            var verification = new EnabledVerification { IsOrIsNot = isOrIsNot };

            Assert.Equal(lambda, verification.Lambda(language, new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("c"), "Enabled")));
        }

        [Fact]
        public void The_wait_of_an_is_not_value_check_waits_for_another_value()
        {
            var verification = new EnabledVerification { IsOrIsNot = SimpleBooleanLogic.IsNot, StepType = AutomationDescriptorType.Wait };

            Assert.Contains("c => !((c.Text == \"Off\"))", verification.WaitCode("Text", "Off"));
        }

        // A control's Is/IsNot verification, as the translators derive them.
        private class EnabledVerification : IsOrIsNotVerificationDescriptor
        {
            public string Lambda(CodeGenerationLanguage language, CodeExpression condition)
            {
                return GetLambdaExpression(language, condition);
            }

            public string WaitCode(string propertyName, string value)
            {
                global::Tests.Shared.HtmlElements.AddElement(this, new PageUri(new Uri("http://127.0.0.1/"), "Home"), "lamp", "Lamp", typeof(object), ControlName);
                CodeGenLang = CodeGenerationLanguage.CSharp;
                TestMethod = new CodeMemberMethod();
                ToCode(typeof(object), propertyName, new NonBound(value, propertyName, typeof(string)));
                return global::Tests.Shared.StepCode.Code(TestMethod);
            }

            protected override string ControlName { get { return "Control"; } }
            protected override string Description { get { return "enabled"; } }
            protected override string FailureMessage { get { return "enabled verification failed"; } }
            public override ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks() { return new ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[0]; }
            public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, ArtOfTest.Common.Design.Extensibility.DescriptorValueStore dataStore) { }
            public override ArtOfTest.Common.Design.Extensibility.VerificationResult Verify(ArtOfTest.Common.Design.Extensibility.DescriptorValueStore dataStore) { return null; }
        }
    }
}
