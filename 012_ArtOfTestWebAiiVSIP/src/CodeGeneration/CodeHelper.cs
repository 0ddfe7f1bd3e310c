using System.CodeDom;
using System.CodeDom.Compiler;
using System.IO;
using EnvDTE;
using ArtOfTest.Common.Design.CodeGeneration;

namespace ArtOfTest.WebAiiVSIP.CodeGeneration
{
    /// <summary>
    /// Writes into a unit-test code file of the IDE project (the one-way code generation of the editor control): the
    /// member that gives the test class the project's generated elements (Pages for web tests, Applications for WPF
    /// tests, the classes the element-class generator writes) and the test's method. Each goes at the end of the first
    /// class the file declares, in the file's language, through the IDE's code model.
    /// </summary>
    internal static class CodeHelper
    {
        /// <summary>
        /// Adds the Pages property (made on first use over Manager.Current) to the test class.
        /// </summary>
        internal static void AddPageElementsCode(ProjectItem pi, CodeGenerationLanguage lang)
        {
            AddElementsCode(pi, lang, "Pages", "_pages");
        }

        /// <summary>
        /// Adds the Applications property (made on first use over Manager.Current) to the test class.
        /// </summary>
        internal static void AddApplicationsElementsCode(ProjectItem pi, CodeGenerationLanguage lang)
        {
            AddElementsCode(pi, lang, "Applications", "_apps");
        }

        /// <summary>
        /// Adds the test method to the test class.
        /// </summary>
        internal static void AddMethod(CodeMemberMethod testMethod, ProjectItem pi, CodeGenerationLanguage lang)
        {
            InsertMembers(pi, lang, testMethod);
        }

        private static void AddElementsCode(ProjectItem pi, CodeGenerationLanguage lang, string className, string fieldName)
        {
            CodeMemberField field = new CodeMemberField(className, fieldName);
            field.InitExpression = new CodePrimitiveExpression(null);

            CodeFieldReferenceExpression fieldRef = new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), fieldName);
            CodeMemberProperty property = new CodeMemberProperty();
            property.Name = className;
            property.Type = new CodeTypeReference(className);
            property.Attributes = MemberAttributes.Public | MemberAttributes.Final;
            property.GetStatements.Add(new CodeConditionStatement(
                new CodeBinaryOperatorExpression(fieldRef, CodeBinaryOperatorType.IdentityEquality, new CodePrimitiveExpression(null)),
                new CodeAssignStatement(fieldRef, new CodeObjectCreateExpression(className, new CodeSnippetExpression("Manager.Current")))));
            property.GetStatements.Add(new CodeMethodReturnStatement(fieldRef));

            InsertMembers(pi, lang, field, property);
        }

        /// <summary>
        /// Writes the members in the language at the end of the body of the first class of the file.
        /// </summary>
        private static void InsertMembers(ProjectItem pi, CodeGenerationLanguage lang, params CodeTypeMember[] members)
        {
            CodeClass testClass = FindClass(pi.FileCodeModel.CodeElements);
            if (testClass == null)
                return;

            CodeGeneratorOptions options = new CodeGeneratorOptions();
            options.BracingStyle = "C";
            options.BlankLinesBetweenMembers = true;
            StringWriter code = new StringWriter();
            using (CodeDomProvider provider = CodeDomProvider.CreateProvider(lang == CodeGenerationLanguage.VisualBasic ? "VisualBasic" : "CSharp"))
            {
                foreach (CodeTypeMember member in members)
                    provider.GenerateCodeFromMember(member, code, options);
            }

            EditPoint end = testClass.GetEndPoint(vsCMPart.vsCMPartBody).CreateEditPoint();
            EditPoint start = end.CreateEditPoint();
            end.Insert(code.ToString());
            start.SmartFormat(end);
        }

        /// <summary>
        /// The first class the elements declare, in document order, namespaces searched in place.
        /// </summary>
        internal static CodeClass FindClass(CodeElements elements)
        {
            foreach (CodeElement element in elements)
            {
                if (element.Kind == vsCMElement.vsCMElementClass)
                    return (CodeClass)element;
                if (element.Kind == vsCMElement.vsCMElementNamespace)
                {
                    CodeClass found = FindClass(((EnvDTE.CodeNamespace)element).Members);
                    if (found != null)
                        return found;
                }
            }
            return null;
        }
    }
}
