using System.Collections.Generic;
using System.Linq;

using ArtOfTest.WebAii.Design.CodeGeneration;
using QuaneniaSoftware.SyntaxEditor;
using QuaneniaSoftware.SyntaxEditor.Addons.DotNet;
using QuaneniaSoftware.SyntaxEditor.Addons.DotNet.Ast;
using Xunit;

namespace ArtOfTest.WebAii.Design.CodeGeneration.Tests
{
    /// <summary>
    /// A test's code-behind file read into its coded steps, as the standalone code service does after each parse.
    /// </summary>
    public class ParsedCodedStepTests
    {
        private const string CSharpFile =
            "using ArtOfTest.WebAii.Design;\n" +
            "namespace Tests.Web\n" +
            "{\n" +
            "    public class Login : BaseWebAiiTest\n" +
            "    {\n" +
            "        [CodedStep(@\"Type the \"\"user\"\" name\")]\n" +
            "        public void Login_CodedStep()\n" +
            "        {\n" +
            "            // the box is found by its id\n" +
            "            Find.ById(\"user\").Text = \"me\";\n" +
            "                Log.WriteLine(\"typed\");\n" +
            "        }\n" +
            "\n" +
            "        public void Helper()\n" +
            "        {\n" +
            "        }\n" +
            "\n" +
            "        [CodedStep(\"Check the grid\", RequiresSilverlight = true)]\n" +
            "        public void CheckGrid() { Assert(); }\n" +
            "    }\n" +
            "}\n";

        private static List<StandaloneParsedCodedStep> Steps(Document document, out ClassDeclaration testClass)
        {
            document.Reparse();
            var unit = (ICompilationUnit)document.SemanticParseData;
            Assert.False(unit.HasErrors);
            testClass = unit.ChildNodes.OfType<NamespaceDeclaration>().SelectMany(n => n.ChildNodes.OfType<ClassDeclaration>())
                .Concat(unit.ChildNodes.OfType<ClassDeclaration>()).Single();
            var steps = new List<StandaloneParsedCodedStep>();
            foreach (MethodDeclaration method in testClass.ChildNodes.OfType<MethodDeclaration>())
            {
                StandaloneParsedCodedStep step;
                if (StandaloneParsedCodedStep.IsCodedStep(method, document, out step))
                {
                    steps.Add(step);
                }
            }

            return steps;
        }

        [Fact]
        public void ACSharpCodeBehindFileGivesItsCodedStepsWithTheirEditableBodies()
        {
            var document = new Document { Language = new CSharpSyntaxLanguage(), Text = CSharpFile };
            ClassDeclaration testClass;
            List<StandaloneParsedCodedStep> steps = Steps(document, out testClass);

            Assert.Equal("Tests.Web.Login", testClass.FullName);
            Assert.Equal("BaseWebAiiTest", testClass.ChildNodes.OfType<TypeReference>().Single().Name);
            Assert.Equal(new[] { "Login_CodedStep", "CheckGrid" }, steps.Select(s => s.FunctionName));

            StandaloneParsedCodedStep login = steps[0];
            Assert.Equal("Type the \"user\" name", login.Description);
            Assert.False(login.RequiresSilverlight());
            Assert.Equal("@\"Type the \"\"user\"\" name\"", document.GetSubstring(login.EditableAttributeStart, login.EditableAttributeEnd - login.EditableAttributeStart));
            Assert.Equal("Login_CodedStep", document.GetSubstring(login.EditableMethodNameStart, login.EditableMethodNameEnd - login.EditableMethodNameStart));
            Assert.Equal(
                "            // the box is found by its id\n            Find.ById(\"user\").Text = \"me\";\n                Log.WriteLine(\"typed\");",
                document.GetSubstring(login.EditableMethodStart, login.EditableMethodEnd - login.EditableMethodStart));
            Assert.Equal(12, login.LeastOffset);
            Assert.StartsWith("[CodedStep", document.GetSubstring(login.MethodStart, login.MethodEnd - login.MethodStart));
            Assert.EndsWith("}", document.GetSubstring(login.MethodStart, login.MethodEnd - login.MethodStart));

            // a one-line body: braces and body on the method's line, the other arguments follow the description
            StandaloneParsedCodedStep grid = steps[1];
            Assert.Equal("Check the grid, RequiresSilverlight = true", grid.Description);
            Assert.True(grid.RequiresSilverlight());
            Assert.Equal(" Assert(); ", document.GetSubstring(grid.EditableMethodStart, grid.EditableMethodEnd - grid.EditableMethodStart));
            Assert.Equal("{", document.GetSubstring(grid.BlockStartOffset, 1));
            Assert.Equal("}", document.GetSubstring(grid.BlockEndOffset - 1, 1));
        }

        [Fact]
        public void AVisualBasicCodeBehindFileGivesTheBodyBetweenTheSubAndEndSubLines()
        {
            string file =
                "Imports ArtOfTest.WebAii.Design\n" +
                "Namespace Tests\n" +
                "    Public Class Search\n" +
                "        Inherits BaseWebAiiTest\n" +
                "        <CodedStep(\"Search for \"\"it\"\"\")> _\n" +
                "        Public Sub Search_CodedStep()\n" +
                "            ' type and go\n" +
                "            Find.ById(\"q\").Text = \"it\"\n" +
                "        End Sub\n" +
                "        Public Property Count As Integer\n" +
                "    End Class\n" +
                "End Namespace\n";
            var document = new Document { Language = new VBSyntaxLanguage(), Text = file };
            ClassDeclaration testClass;
            StandaloneParsedCodedStep step = Steps(document, out testClass).Single();

            Assert.Equal("Tests.Search", testClass.FullName);
            Assert.Equal("BaseWebAiiTest", testClass.ChildNodes.OfType<TypeReference>().Single().Name);
            Assert.Equal("Search_CodedStep", step.FunctionName);
            Assert.Equal("Search for \"it\"", step.Description);
            Assert.Equal(
                "            ' type and go\n            Find.ById(\"q\").Text = \"it\"",
                document.GetSubstring(step.EditableMethodStart, step.EditableMethodEnd - step.EditableMethodStart));
            Assert.Equal(12, step.LeastOffset);
        }

        [Theory]
        [InlineData("public class T : BaseWebAiiTest\n{\n    [CodedStep(\"x\")]\n    public abstract void Step();\n}\n")]
        [InlineData("public class T : BaseWebAiiTest\n{\n    [Description(\"x\")]\n    public void Step()\n    {\n    }\n}\n")]
        [InlineData("public class T : BaseWebAiiTest\n{\n    // [CodedStep(\"x\")]\n    public void Step()\n    {\n    }\n}\n")]
        public void AMethodWithoutBodyOrCodedStepAttributeIsNoStep(string file)
        {
            var document = new Document { Language = new CSharpSyntaxLanguage(), Text = file };
            ClassDeclaration testClass;
            Assert.Empty(Steps(document, out testClass));
        }

        [Fact]
        public void AnEmptyBodyIsAnEmptyRangeIndentedOneStepPastItsBrace()
        {
            var document = new Document
            {
                Language = new CSharpSyntaxLanguage(),
                Text = "public class T : BaseWebAiiTest\n{\n    [CodedStep(\"x\")]\n    public void Step()\n    {\n    }\n}\n"
            };
            ClassDeclaration testClass;
            StandaloneParsedCodedStep step = Steps(document, out testClass).Single();

            Assert.Equal(step.EditableMethodStart, step.EditableMethodEnd);
            Assert.Equal(8, step.LeastOffset);
        }
    }
}
