using System.CodeDom;
using System.CodeDom.Compiler;
using System.IO;
using ArtOfTest.Common.Design.CodeGeneration;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Microsoft.CSharp;

namespace Tests.Shared
{
    // The C# a step generates into a coded test: the step's statements, as the code generator writes them.
    public static class StepCode
    {
        public static string Code(AutomationDescriptor step)
        {
            step.CodeGenLang = CodeGenerationLanguage.CSharp;
            step.TestMethod = new CodeMemberMethod();
            step.ToCode();
            return Code(step.TestMethod);
        }

        // The C# of a test method's statements, as the code generator writes them.
        public static string Code(CodeMemberMethod testMethod)
        {
            StringWriter writer = new StringWriter();
            using (CSharpCodeProvider provider = new CSharpCodeProvider())
            {
                foreach (CodeStatement statement in testMethod.Statements)
                {
                    provider.GenerateCodeFromStatement(statement, writer, new CodeGeneratorOptions());
                }
            }
            return writer.ToString();
        }
    }
}
