using System;
using System.CodeDom.Compiler;
using System.IO;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.CodeGeneration;
using ArtOfTest.WebAii.Design.ProjectModel;
using Microsoft.CSharp;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// The elements code (ElementCodeGenerator) over the project's elements tree.
    /// </summary>
    public class ElementCodeGeneratorTests
    {
        // Job: a page the recorder added with one of its elements becomes a property of Pages, whose page class
        // gets the element's property with its find expression.
        [Fact]
        public void The_elements_code_holds_a_recorded_pages_element()
        {
            var page = new PageUri(new Uri("http://127.0.0.1/login"), "Login");
            var find = new HtmlFindExpressionElement(new HtmlFindExpression("id=user"), "UserName");
            var descriptor = new ElementDescriptor("UserName", page, null, null, find, typeof(HtmlInputText), string.Empty);
            var root = ElementNode.CreateNodeNoDescriptor(new RootNodeData());
            root.AddChild(descriptor.GetBranch());

            var unit = ElementCodeGenerator.CreateCodeCompileUnit(root, "Shop", "cs");
            var code = new StringWriter();
            new CSharpCodeProvider().GenerateCodeFromCompileUnit(unit, code, new CodeGeneratorOptions());
            string text = code.ToString();

            Assert.Contains("public LoginPage Login", text);
            Assert.Contains("public class LoginPage : HtmlPage", text);
            Assert.Contains("HtmlInputText UserName", text);
            Assert.Contains("\"id=user\"", text);
        }
    }
}
