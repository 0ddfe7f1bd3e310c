using System.CodeDom.Compiler;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using Microsoft.CSharp;
using Xunit;
using static Tests.Shared.StepCode;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// The API test step in a coded step: it writes each of its variables as an Add line with the value in a string
    /// literal, then calls the test's ExecuteApiTest with the list; the code compiles whatever the value holds.
    /// </summary>
    public class ExecuteApiTestStepCodeTests
    {
        private const string CodeBehind = @"using System.Collections.Generic;

public class ApiCaller
{{
    public void ExecuteApiTest(string path, List<KeyValuePair<string, string>> variables)
    {{
    }}

    public void CodedStep()
    {{
{0}
    }}
}}";

        [Fact]
        public void VariableWithAMultiLineValue_GeneratesCodeThatCompiles()
        {
            var step = new ExecuteApiTestActionDescriptor("Orders", @"Api\Orders.tstest") { CodeGenMode = ArtOfTest.Common.Design.CodeGenMode.CodedStep };
            step.Variables.Add(new Variable { Name = "body", Value = "{\r\n  \"id\": \"a\\b\"\n}" });

            string code = Code(step);

            CompilerResults results;
            using (CSharpCodeProvider provider = new CSharpCodeProvider())
            {
                results = provider.CompileAssemblyFromSource(new CompilerParameters { GenerateInMemory = true }, string.Format(CodeBehind, code));
            }
            Assert.False(results.Errors.HasErrors, results.Errors.Count > 0 ? results.Errors[0].ToString() : null);
            Assert.Contains("\"{\\r\\n  \\\"id\\\": \\\"a\\\\b\\\"\\n}\"", code);
        }
    }
}
