using System;
using System.Linq;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using System.CodeDom;
using System.Reflection;
using ArtOfTest.WebAii.Design.CodeGeneration;

namespace ArtOfTest.WebAiiVSIP.CodeGeneration
{
    /// <summary>
    /// Stateless helper: every method works only on the CodeDom objects passed in, so nothing is
    /// shared between calls except the tree being built.
    /// </summary>
    internal static class ElementCodeGenerator
    {
        #region Public Methods

        /// <summary>
        /// Creates the element file code.
        /// </summary>
        public static CodeCompileUnit CreateCodeCompileUnit(ElementNode node, 
            string namespaceName,
            string fileExtension)
        {
            // The returned unit owns the whole graph built below; callers pass it to a
            // CodeDomProvider to produce the source text.
            CodeCompileUnit compileUnit = new CodeCompileUnit();

            // These two UserData keys are read by the Visual Basic CodeDom generator to emit
            // Option Strict On and Option Explicit On. The C# generator ignores them.
            compileUnit.UserData.Add("AllowLateBound", false);
            compileUnit.UserData.Add("RequireVariableDeclaration", true);
            // Only spaces are replaced, so "My Tests" becomes "My_Tests"; other characters that
            // are invalid in a namespace pass through unchanged.
            namespaceName = namespaceName.Replace(" ", "_");

            // Declare the namespace
            CodeNamespace codeNamespace = new CodeNamespace();
            // Any extension other than "cs" (case-insensitive), including "vb", leaves the
            // namespace name empty, so the types are emitted at the root.
            if (fileExtension.Equals("cs", StringComparison.OrdinalIgnoreCase))
            {
                // VBnet does not support namespaces, We use <root> namespace.
                codeNamespace.Name = namespaceName;
            }


            // Imports go on the namespace object, so they are emitted even when the namespace is
            // unnamed.
            AddNamespaces(codeNamespace);

            // The namespace is attached before its types are filled in; later additions still show
            // up because the unit holds the same object.
            compileUnit.Namespaces.Add(codeNamespace);

            // Declare the main class.
            CodeTypeDeclaration classDeclaration = new CodeTypeDeclaration(
                "Pages");

            // TypeAttributes.Public makes Pages a public top-level class in the emitted code.
            classDeclaration.IsClass = true;
            classDeclaration.TypeAttributes = TypeAttributes.Public;

            // Declare the contructor.
            CodeConstructor constructor = new CodeConstructor();
            // This constructor is the one that GeneratePageNode, GenerateFrameNode and
            // GenerateRegionNode later find through OfType<CodeConstructor>() and extend with
            // field initializers. It must be added before CodeNodes runs.
            constructor.Attributes = MemberAttributes.Public;
            constructor.Name = "Pages";
            constructor.Parameters.Add(
                new CodeParameterDeclarationExpression("Manager", "manager")
                );

            // Added to Members before any node is processed, so it comes before the generated
            // fields and properties in the member list.
            classDeclaration.Members.Add(constructor);

            codeNamespace.Types.Add(classDeclaration);

            // With a null node or a node without children, the result is just an empty Pages class
            // with its constructor.
            if (node != null && node.Children.Count() > 0)
            {
                // Code the top level items (will include pages, frames and elements).
                CodeNodes(node.Children, classDeclaration);
            }

            return compileUnit;

        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Each import lets the generated code use short names such as Manager, ElementFinder and
        /// the HTML control types without qualifying them.
        /// </summary>
        private static void AddNamespaces(CodeNamespace codeNamespace)
        {
            // Add namespace imports

            codeNamespace.Imports.Add(new CodeNamespaceImport("ArtOfTest.WebAii.Core"));
            codeNamespace.Imports.Add(new CodeNamespaceImport("ArtOfTest.WebAii.ObjectModel"));
            codeNamespace.Imports.Add(new CodeNamespaceImport("ArtOfTest.WebAii.TestAttributes"));
            codeNamespace.Imports.Add(new CodeNamespaceImport("ArtOfTest.WebAii.Controls.HtmlControls"));
        }

        /// <summary>
        /// Walk through the element tree nodes and generate code
        /// </summary>
        private static void CodeNodes(ElementNodeCollection children, CodeTypeDeclaration classDeclaration)
        {
            // currentType starts as the class passed in. Only a Page, Frame or Region node
            // replaces it, and it is then used as the parent class for the children recursed into
            // below.
            CodeTypeDeclaration currentType = classDeclaration;

            // Siblings are handled in collection order, and each node's subtree is finished before
            // its next sibling is processed.
            foreach (ElementNode node in children)
            {
                switch (node.NodeData.Kind)
                {
                    case ElementNodeKind.Element:
                        // Elements are always added to classDeclaration, the class passed to this
                        // call, and currentType is left unchanged.
                        GenerateElementNode(node, classDeclaration);
                        break;
                    case ElementNodeKind.Frame:
                        // The frame's nested class becomes the target for this node's children, so
                        // they land inside that frame's class.
                        currentType = GenerateFrameNode(node, classDeclaration);
                        break;
                    case ElementNodeKind.Page:
                        currentType = GeneratePageNode(node, classDeclaration);
                        break;
                    case ElementNodeKind.Region:
                        currentType = GenerateRegionNode(node, classDeclaration);
                        break;
                    // None produces no code, but its children are still walked with whatever
                    // currentType is at that point.
                    case ElementNodeKind.None:
                        break;
                }// switch

                // The recursion depth follows the depth of the element tree; each level nests one
                // class deeper when the parent was a page, frame or region.
                if (node.Children.Count() > 0)
                {
                    CodeNodes(node.Children, currentType);
                }

            }

        }

        /// <summary>
        /// Example: for a node whose valid name is Login, the method adds a private field _Login of
        /// type LoginPage, a public property Login that returns _Login, and a nested class
        /// LoginPage(Manager manager) that sets _finder = new ElementFinder(manager, this). It also
        /// appends this._Login = new LoginPage(manager) to the parent's constructors.
        /// </summary>
        private static CodeTypeDeclaration GeneratePageNode(ElementNode node, CodeTypeDeclaration classDeclaration)
        {
            // The same cleaned name is reused for the field, the property, the nested type and its
            // constructor, so they stay consistent with one another.
            string nodeName = CodeGenerator.GetValidVariableName(node.Name);

            // Add private member field that hold the page
            CodeMemberField pageMemberField = new CodeMemberField();
            pageMemberField.Attributes = MemberAttributes.Private;
            pageMemberField.Type = new CodeTypeReference(nodeName + "Page");
            pageMemberField.Name = "_" + nodeName;


            // Add private member field that hold the ElementFinder
            CodeMemberField finderMemberField = new CodeMemberField();
            finderMemberField.Attributes = MemberAttributes.Private;
            finderMemberField.Type = new CodeTypeReference("ElementFinder");
            // Every nested class gets its own _finder, so element properties in that class look up
            // elements relative to their own page, frame or region.
            finderMemberField.Name = "_finder";

            // Add a property that will provide 
            // access to the above member field.

            CodeMemberProperty Property = new CodeMemberProperty();
            // Final keeps the property non-virtual; Public on its own would make CodeDom emit it
            // as virtual or Overridable.
            Property.Attributes =
                MemberAttributes.Public | MemberAttributes.Final;

            Property.HasGet = true;
            Property.HasSet = false;
            Property.Type = new CodeTypeReference(nodeName + "Page");
            Property.Name = nodeName;
            // Uses the node's ToString text as the XML doc summary of the property.
            AddCodeComment(Property.Comments, node.ToString());

            // The getter is a raw snippet naming the field; it relies on the field name being
            // exactly "_" + nodeName, as set above.
            Property.GetStatements.Add(
                new CodeMethodReturnStatement(new CodeSnippetExpression(
                    "_" + nodeName)));

            // Create a subclass to hold the child elements
            CodeTypeDeclaration subClassDeclaration = new CodeTypeDeclaration(nodeName + "Page");
            subClassDeclaration.IsClass = true;
            // This sets member attributes on the declaration; the type's TypeAttributes are left
            // at their default.
            subClassDeclaration.Attributes = MemberAttributes.Public;

            // create constructor for sub class
            CodeConstructor constructor = new CodeConstructor();
            constructor.Attributes = MemberAttributes.Public;
            constructor.Name = nodeName + "Page";
            constructor.Parameters.Add(
                new CodeParameterDeclarationExpression("Manager", "manager")
                );
            // The finder receives manager and the page object itself, which ties lookups made
            // through _finder to this page instance.
            constructor.Statements
                .Add(new CodeAssignStatement(
                        new CodeSnippetExpression("_finder"),
                        new CodeObjectCreateExpression("ElementFinder",
                            new CodeSnippetExpression("manager"),
                            new CodeThisReferenceExpression()
                        )
                    ));


            // A single reference expression is shared by every assignment appended to the parent's
            // constructors.
            var fieldRef = new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), pageMemberField.Name);

            // Normally this finds one constructor: Pages at the top level, or the parent's
            // nested-class constructor, which was added before its children were generated. Each
            // child's initializer is appended after the initializers already there.
            foreach (CodeConstructor ctor in classDeclaration.Members.OfType<CodeConstructor>())
            {
                // BaseType is the type name string (for example LoginPage), so the emitted code is
                // this._Login = new LoginPage(manager).
                ctor.Statements.Add(new CodeAssignStatement(fieldRef,
                                            new CodeObjectCreateExpression(pageMemberField.Type.BaseType,
                                                new CodeSnippetExpression("manager")
                                            )
                                  ));
            }

            subClassDeclaration.Members.Add(constructor);
            subClassDeclaration.Members.Add(finderMemberField);

            // add the new nested class definition to 
            classDeclaration.Members.Add(Property);
            classDeclaration.Members.Add(pageMemberField);
            // The nested class is added to the parent's members, so child classes are emitted as
            // nested types, for example Pages.LoginPage.
            classDeclaration.Members.Add(subClassDeclaration);

            // Returning the nested class lets CodeNodes place this node's children inside it.
            return subClassDeclaration;
        }

        /// <summary>
        /// Builds the same shape as GeneratePageNode, but the type names end in "Frame", for
        /// example a field _Main of type MainFrame.
        /// </summary>
        private static CodeTypeDeclaration GenerateFrameNode(ElementNode node, CodeTypeDeclaration classDeclaration)
        {
            string nodeName = CodeGenerator.GetValidVariableName(node.Name);

            // Add private member field that hold the page
            CodeMemberField pageMemberField = new CodeMemberField();
            pageMemberField.Attributes = MemberAttributes.Private;
            pageMemberField.Type = new CodeTypeReference(nodeName + "Frame");
            pageMemberField.Name = "_" + nodeName;


            // Add private member field that hold the ElementFinder
            CodeMemberField finderMemberField = new CodeMemberField();
            finderMemberField.Attributes = MemberAttributes.Private;
            finderMemberField.Type = new CodeTypeReference("ElementFinder");
            finderMemberField.Name = "_finder";

            // Add a property that will provide 
            // access to the above member field.
            CodeMemberProperty Property = new CodeMemberProperty();
            Property.Attributes =
                MemberAttributes.Public | MemberAttributes.Final;
            Property.HasGet = true;
            Property.HasSet = false;
            Property.Type = new CodeTypeReference(nodeName + "Frame");
            Property.Name = nodeName;
            AddCodeComment(Property.Comments, node.ToString());

            Property.GetStatements.Add(
                new CodeMethodReturnStatement(new CodeSnippetExpression(
                    "_" + nodeName)));

            // Create a subclass to hold the child elements
            CodeTypeDeclaration subClassDeclaration = new CodeTypeDeclaration(nodeName + "Frame");
            subClassDeclaration.IsClass = true;
            subClassDeclaration.Attributes = MemberAttributes.Public;

            // create constructor for sub class
            CodeConstructor constructor = new CodeConstructor();
            constructor.Attributes = MemberAttributes.Public;
            constructor.Name = nodeName + "Frame";
            constructor.Parameters.Add(
                new CodeParameterDeclarationExpression("Manager", "manager")
                );
            constructor.Statements
                .Add(new CodeAssignStatement(
                        new CodeSnippetExpression("_finder"),
                        new CodeObjectCreateExpression("ElementFinder",
                            new CodeSnippetExpression("manager"),
                            new CodeThisReferenceExpression()
                        )
                    ));


            var fieldRef = new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), pageMemberField.Name);

            foreach (CodeConstructor ctor in classDeclaration.Members.OfType<CodeConstructor>())
            {
                ctor.Statements.Add(new CodeAssignStatement(fieldRef,
                                            new CodeObjectCreateExpression(pageMemberField.Type.BaseType,
                                                new CodeSnippetExpression("manager")
                                            )
                                  ));
            }

            subClassDeclaration.Members.Add(constructor);
            subClassDeclaration.Members.Add(finderMemberField);

            // add the new nested class definition to 
            classDeclaration.Members.Add(Property);
            classDeclaration.Members.Add(pageMemberField);
            classDeclaration.Members.Add(subClassDeclaration);

            return subClassDeclaration;
        }

        /// <summary>
        /// Builds the same shape as GeneratePageNode and GenerateFrameNode, but the type names end
        /// in "Region".
        /// </summary>
        private static CodeTypeDeclaration GenerateRegionNode(ElementNode node, CodeTypeDeclaration classDeclaration)
        {
            string nodeName = CodeGenerator.GetValidVariableName(node.Name);

            // Add private member field that hold the page
            var pageMemberField = new CodeMemberField();
            pageMemberField.Attributes = MemberAttributes.Private;
            pageMemberField.Type = new CodeTypeReference(nodeName + "Region");
            pageMemberField.Name = "_" + nodeName;


            // Add private member field that hold the ElementFinder
            var finderMemberField = new CodeMemberField();
            finderMemberField.Attributes = MemberAttributes.Private;
            finderMemberField.Type = new CodeTypeReference("ElementFinder");
            finderMemberField.Name = "_finder";

            // Add a property that will provide 
            // access to the above member field.
            var Property = new CodeMemberProperty();
            Property.Attributes =
                MemberAttributes.Public | MemberAttributes.Final;
            Property.HasGet = true;
            Property.HasSet = false;
            Property.Type = new CodeTypeReference(nodeName + "Region");
            Property.Name = nodeName;
            AddCodeComment(Property.Comments, node.ToString());

            Property.GetStatements.Add(
                new CodeMethodReturnStatement(new CodeSnippetExpression(
                    "_" + nodeName)));

            // Create a subclass to hold the child elements
            var subClassDeclaration = new CodeTypeDeclaration(nodeName + "Region");
            subClassDeclaration.IsClass = true;
            subClassDeclaration.Attributes = MemberAttributes.Public;

            // create constructor for sub class
            var constructor = new CodeConstructor();
            constructor.Attributes = MemberAttributes.Public;
            constructor.Name = nodeName + "Region";
            constructor.Parameters.Add(
                new CodeParameterDeclarationExpression("Manager", "manager")
                );
            constructor.Statements
                .Add(new CodeAssignStatement(
                        new CodeSnippetExpression("_finder"),
                        new CodeObjectCreateExpression("ElementFinder",
                            new CodeSnippetExpression("manager"),
                            new CodeThisReferenceExpression()
                        )
                    ));



            // As with pages and frames, a region is created by the enclosing class's constructor
            // when that constructor runs.
            var fieldRef = new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), pageMemberField.Name);

            foreach (CodeConstructor ctor in classDeclaration.Members.OfType<CodeConstructor>())
            {
                ctor.Statements.Add(new CodeAssignStatement(fieldRef,
                                            new CodeObjectCreateExpression(pageMemberField.Type.BaseType,
                                                new CodeSnippetExpression("manager")
                                            )
                                  ));
            }

            subClassDeclaration.Members.Add(constructor);
            subClassDeclaration.Members.Add(finderMemberField);

            // add the new nested class definition to 
            classDeclaration.Members.Add(Property);
            classDeclaration.Members.Add(pageMemberField);
            classDeclaration.Members.Add(subClassDeclaration);

            return subClassDeclaration;
        }

        /// <summary>
        /// Example: for an element with friendly name "SubmitBtn" and control type HtmlInputSubmit,
        /// the emitted getter is return _finder["SubmitBtn"].As&lt;HtmlInputSubmit&gt;().
        /// </summary>
        private static void GenerateElementNode(ElementNode node, CodeTypeDeclaration classDeclaration)
        {
            string nodeName = CodeGenerator.GetValidVariableName(node.Name);
            // The descriptor provides both the control type used for the property and the friendly
            // name used as the finder key.
            ElementDescriptor indexedInfo = node.GetElementDescriptor();

            FindParamElement findParamElement = node.NodeData as FindParamElement;
            // The find-parameter attribute is built from the node's FindParam together with the
            // descriptor returned by CodeGenerator.
            CodeAttributeDeclaration findParamAttr = 

                CodeGenerator.GenerateFindParamAttributeCode(findParamElement.FindParam, indexedInfo);

            // The attribute is placed on the containing class, not on the property, so a class
            // collects one attribute per element it contains.
            classDeclaration.CustomAttributes.Add(findParamAttr);


            // Add a property that will provide 
            // access to the above member field.

            CodeMemberProperty property = new CodeMemberProperty();
            property.Attributes =
                MemberAttributes.Public | MemberAttributes.Final;

            property.HasGet = true;
            property.HasSet = false;
            // The property's declared type and the As<T>() type argument are built from the same
            // HtmlControlType, so the two always match.
            property.Type = new CodeTypeReference(indexedInfo.HtmlControlType);
            property.Name = nodeName;
            AddCodeComment(property.Comments, node.ToString());

            property.GetStatements.Add(
                new CodeMethodReturnStatement(
                    new CodeMethodInvokeExpression(
                        new CodeMethodReferenceExpression(
                            new CodeIndexerExpression(
                                new CodeSnippetExpression("_finder"),
                                new CodeSnippetExpression("\"" + indexedInfo.FindInfo.FriendlyName + "\"")
                            ),
                            "As",
                            new CodeTypeReference(indexedInfo.HtmlControlType))
                )));

            // No backing field is created; each read of the property performs a fresh lookup
            // through _finder.
            classDeclaration.Members.Add(property);

        }

        private static void AddCodeComment(CodeCommentStatementCollection commentCol, string comment)
        {
            // Passing true marks each line as a documentation comment, so the three lines are
            // emitted as /// in C# or ''' in Visual Basic, forming a summary block.
            commentCol.Add(new CodeCommentStatement("<summary>", true));
            commentCol.Add(new CodeCommentStatement(comment, true));
            commentCol.Add(new CodeCommentStatement("</summary>", true));
        }


        #endregion

    }
}
