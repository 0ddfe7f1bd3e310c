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
            StringWriter writer = new StringWriter();
            using (CSharpCodeProvider provider = new CSharpCodeProvider())
            {
                foreach (CodeStatement statement in step.TestMethod.Statements)
                {
                    provider.GenerateCodeFromStatement(statement, writer, new CodeGeneratorOptions());
                }
            }
            return writer.ToString();
        }
    }
}
