using System.CodeDom;
using ArtOfTest.Common.Design.CodeGeneration;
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

        // A control's Is/IsNot verification, as the translators derive them.
        private class EnabledVerification : IsOrIsNotVerificationDescriptor
        {
            public string Lambda(CodeGenerationLanguage language, CodeExpression condition)
            {
                return GetLambdaExpression(language, condition);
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
