using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.CodeGeneration;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.ProjectModel.Elements;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.CodeGeneration
{
    internal static class ElementCodeGenerator
    {
        static CodeTypeDeclaration s_WebTypeDeclaration;
        /// <summary>
        /// Root Applications class; GenerateAppNode adds each WPF application's property and nested
        /// class here.
        /// </summary>
        static CodeTypeDeclaration s_WpfTypeDeclaration;
        /// <summary>
        /// Name of the nested class that GenerateExpressionClass creates per container, and also
        /// the key under which that class is cached in the container's UserData so it is built
        /// once.
        /// </summary>
        const String ExpressionDefinitionsName = "ExpressionDefinitions";

        /// <summary>
        /// With a null or empty namespaceName the unit comes back with no namespace and nothing is
        /// generated; otherwise the root classes are recreated, the tree is walked, and the
        /// returned flags choose what the namespace receives.
        /// </summary>
        internal static CodeCompileUnit CreateCodeCompileUnit(ElementNode node, string namespaceName, string fileExtension)
        {
            CodeCompileUnit compileUnit = new CodeCompileUnit();
            // The Visual Basic CodeDOM generator reads these two keys to emit Option Strict On and
            // Option Explicit On; the C# generator does not use them.
            compileUnit.UserData.Add("AllowLateBound", false);
            compileUnit.UserData.Add("RequireVariableDeclaration", true);

            if (!String.IsNullOrEmpty(namespaceName))
            {
                // Replace any space in the namespace name.
                namespaceName = namespaceName.Replace(" ", "_");

                // Create a namespace for the object.
                CodeNamespace codeNamespace = new CodeNamespace();
                // Only C# output gets a named namespace; for any other extension the CodeNamespace
                // stays unnamed, which emits no namespace block, so the types land at file level.
                if (fileExtension.Equals("cs", StringComparison.OrdinalIgnoreCase))
                    codeNamespace.Name = namespaceName;

                // Add A few imports.
                AddNamespaces(codeNamespace);
                compileUnit.Namespaces.Add(codeNamespace);

                // Fresh root classes on every call, so members from an earlier generation never
                // carry over; CodeNodes has to run after these assignments because the page and
                // application generators write into the fields.
                s_WebTypeDeclaration = CreateElementsClass("Pages");
                s_WpfTypeDeclaration = CreateElementsClass("Applications");

                // Zero means no technology; it stays zero when the node is null or childless,
                // which leads to the fallback block at the end.
                var tech = (TechnologyType)0;
                if (null != node && node.Children.Count() > 0)
                {
                    // Top-level nodes get a null container: only the page and application
                    // generators ignore it and use the root classes instead, so other kinds depend
                    // on being nested below one of those, and Root nodes pass the null on to their
                    // children.
                    tech = CodeNodes(node.Children, null);
                }

                // A web tree adds both root classes, Pages first; the Wpf block below checks
                // Contains, so a tree with both flags does not add either class twice.
                if ((tech & TechnologyType.Web) != 0)
                {
                    codeNamespace.Types.Add(s_WebTypeDeclaration);
                    codeNamespace.Types.Add(s_WpfTypeDeclaration);
                }

                // Silverlight content is generated inside whatever container held it, so this flag
                // contributes only the import.
                if ((tech & TechnologyType.Silverlight) != 0)
                {
                    AddSilverlightNamespaces(codeNamespace);
                }

                // WpfApplication nodes set both Silverlight and Wpf, so a WPF tree also gets the
                // Silverlight import; without the Web flag, Applications is added here ahead of
                // Pages.
                if ((tech & TechnologyType.Wpf) != 0)
                {
                    AddWpfNamespaces(codeNamespace);
                    if (!codeNamespace.Types.Contains(s_WpfTypeDeclaration))
                        codeNamespace.Types.Add(s_WpfTypeDeclaration);
                    if (!codeNamespace.Types.Contains(s_WebTypeDeclaration))
                        codeNamespace.Types.Add(s_WebTypeDeclaration);
                }

                // In case the tech type is none
                if ((int)tech == 0)
                {
                    // With no technology flag, both root classes and the WPF import are still
                    // emitted, so an empty tree yields empty Pages and Applications classes.
                    codeNamespace.Types.Add(s_WebTypeDeclaration);
                    AddWpfNamespaces(codeNamespace); 
                    codeNamespace.Types.Add(s_WpfTypeDeclaration);
                }
            }

            return compileUnit;
        }

        /// <summary>
        /// Builds a root class: public, with a Manager field _manager and a public constructor that
        /// stores its manager argument there; the page and application getters read _manager to
        /// reach the active browser or application.
        /// </summary>
        private static CodeTypeDeclaration CreateElementsClass(string className)
        {
            CodeTypeDeclaration codeClass = new CodeTypeDeclaration(className);

            // Provide some type attributes
            codeClass.IsClass = true;
            codeClass.TypeAttributes = TypeAttributes.Public;

            // Add type members
            codeClass.Members.Add(new CodeMemberField("Manager", "_manager"));

            // Add constructor
            CodeConstructor constructor = new CodeConstructor();
            constructor.Attributes = MemberAttributes.Public;
            constructor.Name = className;
            constructor.Parameters.Add(new CodeParameterDeclarationExpression("Manager", "manager"));
            // The null target makes the field reference unqualified, emitting _manager = manager
            // rather than this._manager.
            constructor.Statements.Add(new CodeAssignStatement(new CodeFieldReferenceExpression(null, "_manager"), new CodeVariableReferenceExpression("manager")));
            codeClass.Members.Add(constructor);

            return codeClass;
        }

        private static void AddSilverlightNamespaces(CodeNamespace codeNamespace)
        {
            codeNamespace.Imports.Add(new CodeNamespaceImport("ArtOfTest.WebAii.Silverlight"));
        }

        private static void AddWpfNamespaces(CodeNamespace codeNamespace)
        {
            codeNamespace.Imports.Add(new CodeNamespaceImport("ArtOfTest.WebAii.Wpf"));
        }

        /// <summary>
        /// Imports that every generated namespace gets; the Silverlight and WPF imports are added
        /// separately once the tree's flags are known.
        /// </summary>
        private static void AddNamespaces(CodeNamespace codeNamespace)
        {
            codeNamespace.Imports.Add(new CodeNamespaceImport("ArtOfTest.WebAii.Core"));
            codeNamespace.Imports.Add(new CodeNamespaceImport("ArtOfTest.WebAii.ObjectModel"));
            codeNamespace.Imports.Add(new CodeNamespaceImport("ArtOfTest.WebAii.TestAttributes"));
            codeNamespace.Imports.Add(new CodeNamespaceImport("ArtOfTest.WebAii.TestTemplates"));
            codeNamespace.Imports.Add(new CodeNamespaceImport("ArtOfTest.WebAii.Controls.HtmlControls"));
        }

        /// <summary>
        /// Handles one list of siblings: each node is generated, then its children are walked with
        /// the class that node produced; the result is the OR of all technology flags found in this
        /// subtree.
        /// </summary>
        private static TechnologyType CodeNodes(ElementNodeCollection children, CodeTypeDeclaration classDeclaration)
        {
            TechnologyType tech = (TechnologyType)0;
            // Not reset between siblings: a node that sets no new class (SubElement, a childless
            // Element, Root or an unlisted kind) recurses with the class from the last sibling
            // that set one, or with the parent's class if none has.
            var currentDeclaration = classDeclaration;

            // Used to generate an uniqu name for the pages.
            var pageNameList = new List<string>();

            /* Make sure subelement node comes after element node in the switch case
             * because the code may search for parent node in the node tree by the
             * element type
             */
            foreach (ElementNode node in children)
            {
                switch ((NodeKind)node.NodeData.Kind)
                {
                    case NodeKind.SilverlightApp:
                        // The application becomes a nested container class inside the current
                        // container, and its children are generated into that class.
                        currentDeclaration = GenerateContainerElementNode(node, classDeclaration);
                        tech |= TechnologyType.Silverlight;
                        break;
                    case NodeKind.SubElement:
                        // A sub-element only adds a property to the container and never changes
                        // currentDeclaration.
                        GenerateSubElementNode(node, classDeclaration);
                        break;
                    case NodeKind.Element:
                    // The leaf-or-container choice follows the node's own child count, so giving a
                    // recorded element a child changes its output from a typed property to a
                    // nested XamlElementContainer class.
                    case NodeKind.TargetElement:
                        // Single Element
                        if (node.Children.Count == 0)
                            GenerateElementNode(node, classDeclaration);
                        else // Container element
                            currentDeclaration = GenerateContainerElementNode(node, classDeclaration);
                        break;
                    case NodeKind.Frame:
                        currentDeclaration = GenerateFrameNode(node, classDeclaration);
                        break;
                    case NodeKind.Page:
                    case NodeKind.PageUri:
                        // Pages ignore classDeclaration and attach to the Pages root, so a page is
                        // reached from Pages wherever it sits in the tree.
                        currentDeclaration = GeneratePageNode(node, pageNameList);
                        tech |= TechnologyType.Web;
                        break;
                    case NodeKind.Region:
                        currentDeclaration = GenerateRegionNode(node, classDeclaration);
                        break;
                    case NodeKind.WpfApplication:
                        currentDeclaration = GenerateAppNode(node);
                        // Both flags are set, so a WPF application also brings in the Silverlight
                        // import.
                        tech |= TechnologyType.Silverlight | TechnologyType.Wpf;
                        break;
                    case NodeKind.WpfWindow:
                        currentDeclaration = GenerateWindowNode(node, classDeclaration);
                        break;
                    // Root generates nothing itself, but its children are still walked below with
                    // the current declaration.
                    case NodeKind.Root:
                        break;
                    default:
                        break;
                }

                // Recursively code all children too.
                if (node.Children.Count() > 0)
                {
                    // Because recursion passes currentDeclaration, the children of a page, frame,
                    // region, window, application or container element are generated inside that
                    // node's nested class.
                    tech |= CodeNodes(node.Children, currentDeclaration);
                }
            }

            return tech;
        }

        /// <summary>
        /// Adds to the Applications root a getter that wraps _manager.ActiveApplication in a new
        /// nested class deriving from XamlApplication, and returns that class so window nodes
        /// underneath are generated inside it. For a node whose valid variable name is Calc, the
        /// output is property Calc of type CalcApplication.
        /// </summary>
        private static CodeTypeDeclaration GenerateAppNode(ElementNode node)
        {
            var codeClass = s_WpfTypeDeclaration;
            var appName = CodeGenerator.GetValidVariableName(node.Name);
            var appClassName = appName + "Application";

            var property = new CodeMemberProperty();
            property.Attributes = MemberAttributes.Public | MemberAttributes.Final;
            property.HasGet = true;
            property.HasSet = false;
            property.Type = new CodeTypeReference(appClassName);
            property.Name = appName;

            // The node's ToString text becomes the property's XML documentation summary.
            AddCodeComment(property.Comments, node.ToString());

            // Emits return new CalcApplication(_manager.ActiveApplication), which builds a fresh
            // wrapper on each get.
            property.GetStatements.Add(new CodeMethodReturnStatement(
                new CodeObjectCreateExpression(
                    property.Type,
                    new CodePropertyReferenceExpression(new CodeFieldReferenceExpression(null, "_manager"), "ActiveApplication"))));

            var codeType = new CodeTypeDeclaration(appClassName);
            codeType.IsClass = true;
            codeType.Attributes = MemberAttributes.Public;
            codeType.BaseTypes.Add(new CodeTypeReference("XamlApplication"));

            var constr = new CodeConstructor();
            constr.Attributes = MemberAttributes.Public;
            constr.Name = appClassName;
            constr.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference("WpfApplication"), "application"));
            // The snippet passes the constructor parameter straight through, emitting a base call
            // with application as its argument.
            constr.BaseConstructorArgs.Add(new CodeSnippetExpression("application"));
            codeType.Members.Add(constr);

            codeClass.Members.Add(property);
            codeClass.Members.Add(codeType);

            return codeType;
        }

        /// <summary>
        /// Generates a window inside its application class: a getter that waits on the owner
        /// application for a window with the recorded caption and wraps that window's Find in a new
        /// nested Window-suffixed class deriving from XamlElementContainer. The nested class is
        /// returned so the window's elements are generated inside it.
        /// </summary>
        private static CodeTypeDeclaration GenerateWindowNode(ElementNode node, CodeTypeDeclaration classDeclaration)
        {
            var windowName = CodeGenerator.GetValidVariableName(node.Name);
            var windowClassName = windowName + "Window";

            var property = new CodeMemberProperty();
            property.Attributes = MemberAttributes.Public | MemberAttributes.Final;
            property.HasGet = true;
            property.HasSet = false;
            property.Type = new CodeTypeReference(windowClassName);
            property.Name = windowName;

            AddCodeComment(property.Comments, node.ToString());

            // Emitted as this.OwnerApplication, so the class this property lands in must provide
            // that member in the generated code.
            var thisApp = new CodePropertyReferenceExpression(new CodeThisReferenceExpression(), "OwnerApplication");
            var wpfWindowNode = node.NodeData as WpfWindowNode;
            // The caption is inserted as a C# verbatim string snippet rather than a primitive
            // expression; the getter calls WaitForWindow with it and passes the result's Find to
            // the window class.
            var winWait = new CodePropertyReferenceExpression(new CodeMethodInvokeExpression(thisApp, "WaitForWindow", new CodeSnippetExpression(String.Format("@\"{0}\"", wpfWindowNode.Caption))), "Find");
            var winQuery = new CodeObjectCreateExpression(property.Type, winWait);

            property.GetStatements.Add(new CodeMethodReturnStatement(winQuery));

            var codeType = new CodeTypeDeclaration(windowClassName);
            codeType.IsClass = true;
            codeType.Attributes = MemberAttributes.Public;
            codeType.BaseTypes.Add(new CodeTypeReference("XamlElementContainer"));

            CodeConstructor defaultConstructor = new CodeConstructor();
            defaultConstructor.Attributes = MemberAttributes.Public;
            defaultConstructor.Name = windowClassName;
            defaultConstructor.Parameters.Add(new CodeParameterDeclarationExpression("VisualFind", "find"));
            defaultConstructor.BaseConstructorArgs.Add(new CodeSnippetExpression("find"));
            codeType.Members.Add(defaultConstructor);

            // Property and nested class go into the container passed in, unlike pages and
            // applications, which go into the root classes.
            classDeclaration.Members.Add(property);
            classDeclaration.Members.Add(codeType);

            return codeType;
        }

        /// <summary>
        /// Adds a page to the Pages root: a getter that builds a new Page-suffixed HtmlPage
        /// subclass from the recorded URL and _manager.ActiveBrowser.Find, plus that nested class.
        /// Names are checked against the sibling list passed in, and the chosen property and class
        /// names are added to it.
        /// </summary>
        private static CodeTypeDeclaration GeneratePageNode(ElementNode node, List<String> names)
        {
            var codeClass = s_WebTypeDeclaration;
            var pageName = CodeGenerator.GetValidVariableName(node.Name);

            var property = new CodeMemberProperty();
            property.Attributes = MemberAttributes.Public | MemberAttributes.Final;
            property.HasGet = true;
            property.HasSet = false;
            // The type name is chosen before the property name is recorded, and the class name is
            // chosen again after it. Example with two sibling pages named Home: the first gets
            // type HomePage and property Home, leaving the list as Home, HomePage; the second gets
            // type HomePage0 and property Home0, and its class is also named HomePage0.
            property.Type = new CodeTypeReference(GenerateUniqueName(pageName + "Page", names));
            property.Name = GenerateUniqueName(pageName, names);

            AddCodeComment(property.Comments, node.ToString());
            names.Add(property.Name);

            // EntireUrl is written as a string literal, so the generated page always opens with
            // the URL captured at generation time.
            property.GetStatements.Add(new CodeMethodReturnStatement(
                new CodeObjectCreateExpression(
                    property.Type,
                    new CodePrimitiveExpression((node.NodeData as PageUri).EntireUrl),
                    new CodePropertyReferenceExpression(new CodePropertyReferenceExpression(
                        new CodeFieldReferenceExpression(null, "_manager"),
                        "ActiveBrowser"),
                        "Find"))));

            // Create the type for the page.
            CodeTypeDeclaration codeType = new CodeTypeDeclaration(GenerateUniqueName(pageName + "Page", names));
            codeType.IsClass = true;
            codeType.Attributes = MemberAttributes.Public;
            codeType.BaseTypes.Add(new CodeTypeReference("HtmlPage"));
            names.Add(codeType.Name);

            // Add default constructor
            CodeConstructor defaultConstructor = new CodeConstructor();
            defaultConstructor.Attributes = MemberAttributes.Public;
            defaultConstructor.Name = pageName + "Page";
            defaultConstructor.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference(typeof(String)), "url"));
            defaultConstructor.Parameters.Add(new CodeParameterDeclarationExpression("Find", "find"));
            defaultConstructor.BaseConstructorArgs.Add(new CodeSnippetExpression("url"));
            defaultConstructor.BaseConstructorArgs.Add(new CodeSnippetExpression("find"));
            codeType.Members.Add(defaultConstructor);

            codeClass.Members.Add(property);
            codeClass.Members.Add(codeType);

            return codeType;
        }

        /// <summary>
        /// Returns name when unused; otherwise appends the first counter from 0 upward that gives
        /// an unused name, without changing the list. Example: with Home and Home0 taken, Home
        /// yields Home1.
        /// </summary>
        static string GenerateUniqueName(string name, List<string> listNames)
        {
            var variableName = name;
            int i = 0;
            while (listNames.Contains(variableName))
            {
                variableName = name + i;
                i++;
            }
            return variableName;
        }

        /// <summary>
        /// Generates a frame inside its container. The getter builds a FrameInfo from the recorded
        /// frame data, waits on the owner browser for that frame, then wraps Frames[frameInfo].Find
        /// in a new nested Frame-suffixed class deriving from HtmlElementContainer. The container
        /// gains a private Browser field _ownerBrowser plus constructor code that sets it, and the
        /// nested class is returned so nested frames and elements go inside it.
        /// </summary>
        private static CodeTypeDeclaration GenerateFrameNode(ElementNode node, CodeTypeDeclaration classDeclaration)
        {
            var frameName = CodeGenerator.GetValidVariableName(node.Name);

            // Create Frame field used to reference the frame
            var frameField = new CodeMemberField();
            frameField.Attributes = MemberAttributes.Private;
            frameField.Type = new CodeTypeReference("Browser");
            frameField.Name = "_ownerBrowser";

            // Define the property(Element Variable) that will be generated at the element level.
            var property = new CodeMemberProperty();
            property.Attributes = MemberAttributes.Public | MemberAttributes.Final;
            property.HasGet = true;
            property.HasSet = false;
            property.Type = new CodeTypeReference(frameName + "Frame");
            property.Name = frameName;

            AddCodeComment(property.Comments, node.ToString());

            // Define the Get method of the property.
            var browserReference = new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "_ownerBrowser");
            var frame = node.NodeData as Frame;

            // Frame info object used to get frame and get from browser.
            var frameInfo = new CodeObjectCreateExpression("FrameInfo",
                    new CodePrimitiveExpression(frame.FrameInfo.Id),
                    new CodePrimitiveExpression(frame.FrameInfo.Name),
                    new CodePrimitiveExpression(frame.FrameInfo.BaseURL),
                    new CodePrimitiveExpression(frame.FrameInfo.Query),
                    new CodePrimitiveExpression(frame.FrameInfo.Index),
                    new CodePrimitiveExpression(frame.FrameInfo.UseQuery),
                    new CodePrimitiveExpression(frame.FrameInfo.UsesBaseUrlHost),
                    new CodePrimitiveExpression(frame.FrameInfo.TestStudioTag));

            // Store the FrameInfo into a local variable.
            var varFrameInfo = new CodeVariableDeclarationStatement("FrameInfo", "frameInfo", frameInfo);

            // Wait for frame 
            var waitForFrame = new CodeMethodInvokeExpression(browserReference, "WaitForFrame", new CodeVariableReferenceExpression("frameInfo"));

            // Get the find expression from getting the frame from the frames array.
            var find = new CodePropertyReferenceExpression(
                        new CodeIndexerExpression(
                            new CodePropertyReferenceExpression(browserReference, "Frames"),
                        new CodeVariableReferenceExpression("frameInfo")),
                    "Find");

            // Element object used to get element.
            var element = new CodeObjectCreateExpression(property.Type, find);

            // Add the statements to the method.
            property.GetStatements.Add(varFrameInfo);
            // Getter order: declare frameInfo, call WaitForFrame with it, then index Frames with
            // the same frameInfo and return the wrapped Find.
            property.GetStatements.Add(waitForFrame);
            property.GetStatements.Add(new CodeMethodReturnStatement(element));

            // Code for the custom element.
            var codeType = new CodeTypeDeclaration(frameName + "Frame");
            codeType.IsClass = true;
            codeType.Attributes = MemberAttributes.Public;
            codeType.BaseTypes.Add(new CodeTypeReference("HtmlElementContainer"));

            // Add the constructor for this element.
            CodeConstructor elemConstructor = new CodeConstructor();
            elemConstructor.Attributes = MemberAttributes.Public;
            elemConstructor.Name = frameName + "Frame";
            elemConstructor.Parameters.Add(new CodeParameterDeclarationExpression("Find", "find"));
            elemConstructor.BaseConstructorArgs.Add(new CodeSnippetExpression("find"));
            //// Used for updating file.
            string fieldName = "_ownerBrowser";
            // Each container constructor that does not yet assign a field named _ownerBrowser gets
            // _ownerBrowser = find.AssociatedBrowser, so the field is set once per constructor
            // however many frames or regions share it. The snippet needs a parameter named find,
            // as the page, frame and region constructors generated here have.
            foreach (var constr in classDeclaration.Members.OfType<CodeConstructor>())
            {
                if (!constr.Statements.OfType<CodeAssignStatement>().Any((a) => a.Left is CodeFieldReferenceExpression && ((CodeFieldReferenceExpression)a.Left).FieldName.Equals(fieldName)))
                {
                    constr.Statements.Add(new CodeAssignStatement(browserReference, new CodeSnippetExpression("find.AssociatedBrowser")));
                }
            }
            // End
            codeType.Members.Add(elemConstructor);

            // Add a public element and its field to the container element.
            classDeclaration.Members.Add(property);
            // Check whether the field is already added
            if (!classDeclaration.Members.OfType<CodeMemberField>().Any((f) => f.Name.Equals(frameField.Name)))
                classDeclaration.Members.Add(frameField);

            // Add the sub element class.
            classDeclaration.Members.Add(codeType);

            return codeType;
        }

        /// <summary>
        /// Same structure as GenerateFrameNode, but the getter just indexes the owner browser's
        /// Regions with the recorded RegionId and wraps that Find in a new nested Region-suffixed
        /// class; there is no wait step.
        /// </summary>
        private static CodeTypeDeclaration GenerateRegionNode(ElementNode node, CodeTypeDeclaration classDeclaration)
        {
            var regionName = CodeGenerator.GetValidVariableName(node.Name);

            // Create Frame field used to reference the frame
            var regionField = new CodeMemberField();
            regionField.Attributes = MemberAttributes.Private;
            regionField.Type = new CodeTypeReference("Browser");
            regionField.Name = "_ownerBrowser";

            // Define the property(Element Variable) that will be generated at the element level.
            var property = new CodeMemberProperty();
            property.Attributes = MemberAttributes.Public | MemberAttributes.Final;
            property.HasGet = true;
            property.HasSet = false;
            property.Type = new CodeTypeReference(regionName + "Region");
            property.Name = regionName;

            AddCodeComment(property.Comments, node.ToString());

            // Define the Get method of the property.
            var region = node.NodeData as Region;

            // Properties to get the FRAME and the FIND expression.
            var browserReference = new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "_ownerBrowser");
            // RegionId is emitted as a literal, so the generated code looks the region up by the
            // recorded id.
            var addressProp = new CodePropertyReferenceExpression(
                        new CodeIndexerExpression(
                            new CodePropertyReferenceExpression(browserReference, "Regions"),
                        new CodePrimitiveExpression(region.RegionId)),
                    "Find");

            // Element object used to get element.
            var element = new CodeObjectCreateExpression(property.Type, addressProp);

            property.GetStatements.Add(new CodeMethodReturnStatement(element));

            // Code for the custom element.
            var codeType = new CodeTypeDeclaration(regionName + "Region");
            codeType.IsClass = true;
            codeType.Attributes = MemberAttributes.Public;
            codeType.BaseTypes.Add(new CodeTypeReference("HtmlElementContainer"));

            // Add the constructor for this element.
            CodeConstructor elemConstructor = new CodeConstructor();
            elemConstructor.Attributes = MemberAttributes.Public;
            elemConstructor.Name = regionName + "Region";
            elemConstructor.Parameters.Add(new CodeParameterDeclarationExpression("Find", "find"));
            elemConstructor.BaseConstructorArgs.Add(new CodeSnippetExpression("find"));

            //// Used for updating file.
            string fieldName = "_ownerBrowser";
            // Same constructor patch as for frames; because the check looks for any assignment to
            // _ownerBrowser, a container holding both frames and regions still gets one assignment
            // per constructor.
            foreach (var constr in classDeclaration.Members.OfType<CodeConstructor>())
            {
                if (!constr.Statements.OfType<CodeAssignStatement>().Any((a) => a.Left is CodeFieldReferenceExpression && ((CodeFieldReferenceExpression)a.Left).FieldName.Equals(fieldName)))
                {
                    constr.Statements.Add(new CodeAssignStatement(browserReference, new CodeSnippetExpression("find.AssociatedBrowser")));
                }
            }
            // End
            codeType.Members.Add(elemConstructor);

            // Add a public element and its field to the container element.
            classDeclaration.Members.Add(property);
            // Check whether the field is already added
            if (!classDeclaration.Members.OfType<CodeMemberField>().Any((f) => f.Name.Equals(regionField.Name)))
                classDeclaration.Members.Add(regionField);

            // Add the sub element class.
            classDeclaration.Members.Add(codeType);

            return codeType;
        }

        /// <summary>
        /// Generates a Silverlight application, or an element with children, as a nested
        /// Element-suffixed class deriving from XamlElementContainer plus a getter property in the
        /// container. The nested class is returned so the node's children are generated inside it;
        /// only the node's first find expression is used.
        /// </summary>
        private static CodeTypeDeclaration GenerateContainerElementNode(ElementNode node, CodeTypeDeclaration classDeclaration)
        {
            var elementName = CodeGenerator.GetValidVariableName(node.Name);
            var elementDescriptor = node.GetElementDescriptor();
            var element = node.NodeData as FindExpressionElement;
            CodeTypeReference elemType;

            // Code for the custom element.
            var codeElem = new CodeTypeDeclaration(elementName + "Element");
            codeElem.IsClass = true;
            codeElem.Attributes = MemberAttributes.Public;
            codeElem.BaseTypes.Add(new CodeTypeReference("XamlElementContainer"));

            // Add the constructor for this element.
            CodeConstructor elemConstructor = new CodeConstructor();
            elemConstructor.Attributes = MemberAttributes.Public;
            elemConstructor.Name = elementName + "Element";
            elemConstructor.Parameters.Add(new CodeParameterDeclarationExpression("VisualFind", "find"));
            elemConstructor.BaseConstructorArgs.Add(new CodeVariableReferenceExpression("find"));
            codeElem.Members.Add(elemConstructor);

            // Add a public element and its field to the container element.
            classDeclaration.Members.Add(codeElem);


            elemType = new CodeTypeReference(elementName + "Element");

            // Define the property(Element Variable) that will be generated at the element level.
            var property = new CodeMemberProperty();
            property.Attributes = MemberAttributes.Public | MemberAttributes.Final;
            property.HasGet = true;
            property.HasSet = false;
            property.Name = elementName;
            property.Type = elemType;

            AddCodeComment(property.Comments, node.ToString());

            // Define the Get method of the property.
            var findExpressions = GetFindClauses(element.FindExpressions[0].Value);

            /* Plugin is set to HtmlControl right now because both Plugin and Image in the current version
             * do not have Tag and Class.  Both controls have direct access to the OwnerBrowser so HtmlControl
             * should be fine.  However, a better solution is to create the SilverlightApp and access it from
             * the collection by its index.
             */
            var getMethod = new CodeMethodReferenceExpression(null, "Get",
                new CodeTypeReference(typeof(HtmlControl)));

            // Get the plugin the SL app is in
            var statementInvoke = new CodeMethodInvokeExpression(getMethod, findExpressions.ToArray());
            var varDeclaration = new CodeVariableDeclarationStatement(typeof(HtmlControl), "plugin",
                statementInvoke);
            property.GetStatements.Add(varDeclaration);

            // Get the index of the SL App in the browser using the plugin
            var varRef = new CodeVariableReferenceExpression("plugin");
            // prop is reused for both the index lookup and the application lookup, so both go
            // through the same plugin.OwnerBrowser expression.
            var prop = new CodePropertyReferenceExpression(varRef, "OwnerBrowser");
            // The application index is computed each time the generated getter runs, not stored at
            // generation time.
            var methodInvoke = new CodeMethodInvokeExpression(prop, "GetSilverlightAppIndex", varRef);
            var varIndexDeclaration = new CodeVariableDeclarationStatement(typeof(int), "appIndex", methodInvoke);
            property.GetStatements.Add(varIndexDeclaration);

            // Wait object that will reference the SilverlightApp object by wait syntax.
            // ie. _browser.SilverlightApps[appIndex]
            var silverlight =
                new CodePropertyReferenceExpression(
                    new CodeIndexerExpression(
                        new CodeMethodInvokeExpression(prop, "SilverlightApps"),
                        new CodeVariableReferenceExpression("appIndex")),
                    "Find");


            // Push the statements onto the element's Get method.
            property.GetStatements.Add(new CodeMethodReturnStatement(
                new CodeObjectCreateExpression(
                    property.Type,
                    silverlight)));
            // The nested class was added before this property, so it precedes the property in the
            // output.
            classDeclaration.Members.Add(property);

            return codeElem;
        }

        /// <summary>
        /// Emits a property for a leaf element and records its find expression under the
        /// property's name in the container's ExpressionDefinitions class. It also
        /// stores a reference built on the parent's VariableReference on both the node and its
        /// data.
        /// </summary>
        private static void GenerateElementNode(ElementNode node, CodeTypeDeclaration classDeclaration)
        {
            var elementName = CodeGenerator.GetValidVariableName(node.Name);
            var elementDescriptor = node.GetElementDescriptor();
            var element = node.NodeData as FindExpressionElement;
            // The property type and the generic argument of Get both come from the descriptor's
            // HtmlControlType, so each leaf gets a getter of its own control type.
            CodeTypeReference elemType = new CodeTypeReference(elementDescriptor.HtmlControlType);

            // Define the property(Element Variable) that will be generated at the element level.
            var property = new CodeMemberProperty();
            property.Attributes = MemberAttributes.Public | MemberAttributes.Final;
            property.HasGet = true;
            property.HasSet = false;
            property.Type = elemType;
            property.Name = elementName;

            AddCodeComment(property.Comments, node.ToString());

            // The recorded definition uses the plain clause list from GetFindClauses, without the
            // | separators that the getter's arguments get below.
            AddFindExpressionDefinition(property.Name, element.FindExpressions[0].Value, classDeclaration);
            // Define the Get method of the property.
            var findExpressions = new List<CodePrimitiveExpression>();

            // ChainStops holds clause indexes where a new chain segment starts; they are consumed
            // in order, so they must be ascending for each one to be matched.
            var chainStops = element.FindExpressions[0].Value.ChainStops;
            var nextChainStop = 0;
            var clauses = element.FindExpressions[0].Value.GetClauses(-1);
            for (int i = 0; i < clauses.Count; i++)
            {
                // Example: clauses a, b, c with ChainStops 1, 1, 2 give arguments a, |, b, |, c; a
                // stop at index 0 puts | before the first clause.
                if (nextChainStop < chainStops.Count && chainStops[nextChainStop] == i)
                {
                    findExpressions.Add(new CodePrimitiveExpression("|"));

                    // Increment the delim position counter unless there are repeated delims.
                    nextChainStop++;
                    // Skips repeated entries for the same index, so duplicate stops still produce
                    // a single separator.
                    for (; nextChainStop < chainStops.Count && chainStops[nextChainStop] == i; nextChainStop++) { }
                }

                findExpressions.Add(new CodePrimitiveExpression(clauses[i].Clause));
            }

            var getMethod = new CodeMethodReferenceExpression(null, "Get",
  new CodeTypeReference(elementDescriptor.HtmlControlType));

            var statement = new CodeMethodInvokeExpression(getMethod, findExpressions.ToArray());
            property.GetStatements.Add(new CodeMethodReturnStatement(statement));

            // Needs a parent whose VariableReference is already set; this element's reference
            // becomes that reference followed by the property name, and is stored on both the node
            // and its NodeData.
            node.VariableReference = new CodePropertyReferenceExpression(node.Parent.VariableReference, property.Name);
            node.NodeData.VariableReference = node.VariableReference;
            classDeclaration.Members.Add(property);
        }

        /// <summary>
        /// Generates a leaf property for a sub-element inside the container, choosing its find
        /// expression with XamlIdx. Any exception is reported through TraceInfo and swallowed, so
        /// one bad node loses its property without stopping the walk.
        /// </summary>
        private static void GenerateSubElementNode(ElementNode node, CodeTypeDeclaration classDeclaration)
        {
            try
            {
                var elementName = CodeGenerator.GetValidVariableName(node.Name);
                var elementDescriptor = node.GetElementDescriptor();
                var element = node.NodeData as FindExpressionElement;
                CodeTypeReference elemType = new CodeTypeReference(elementDescriptor.HtmlControlType);

                // Define the property(Element Variable) that will be generated at the element level.
                var property = new CodeMemberProperty();
                property.Attributes = MemberAttributes.Public | MemberAttributes.Final;
                property.HasGet = true;
                property.HasSet = false;
                property.Type = elemType;
                property.Name = elementName;

                AddCodeComment(property.Comments, node.ToString());

                // Define the Get method of the property.
                var findExpressions = GetFindClauses(element.FindExpressions[XamlIdx(element)].Value);

                var getMethod = new CodeMethodReferenceExpression(null, "Get",
                    new CodeTypeReference(elementDescriptor.HtmlControlType));
                var statement = new CodeMethodInvokeExpression(getMethod, findExpressions.ToArray());
                property.GetStatements.Add(new CodeMethodReturnStatement(statement));

                // If AddFindExpressionDefinition below throws, these references are already set
                // but the property is never added, since it is added last.
                node.VariableReference = new CodePropertyReferenceExpression(node.Parent.VariableReference, property.Name);
                node.NodeData.VariableReference = node.VariableReference;
                AddFindExpressionDefinition(property.Name, element.FindExpressions[XamlIdx(element)].Value, classDeclaration);
                classDeclaration.Members.Add(property);
            }
            catch (Exception ex)
            {
                TraceInfo.TestStudio.ReportException(ex);
            }
        }

        /// <summary>
        /// Picks the find expression for a XAML element: index 0 for WPF and 1 for any other
        /// technology type, so a non-WPF element needs at least two expressions.
        /// </summary>
        internal static int XamlIdx(FindExpressionElement element)
        {
            return element.TechnologyType == TechnologyType.Wpf ? 0 : 1;
        }

        /// <summary>
        /// Returns the container's nested ExpressionDefinitions class, creating it and a public
        /// Expressions property on first use. The class is cached in the container's UserData, so
        /// only the first call for a container adds members and later calls only look it up.
        /// </summary>
        private static CodeTypeDeclaration GenerateExpressionClass(CodeTypeDeclaration containerClass)
        {
            if (!containerClass.UserData.Contains(ExpressionDefinitionsName))
            {
                // Create the nested class for containing the expressions.
                var exprClass = new CodeTypeDeclaration(ExpressionDefinitionsName);
                exprClass.IsClass = true;
                exprClass.Attributes = MemberAttributes.Public;
                containerClass.Members.Add(exprClass);

                var property = new CodeMemberProperty();
                property.Attributes = MemberAttributes.Public | MemberAttributes.Final;
                property.HasGet = true;
                property.HasSet = false;
                property.Type = new CodeTypeReference(ExpressionDefinitionsName);
                property.Name = "Expressions";
                // Each get of Expressions returns a new ExpressionDefinitions instance, so its
                // fields are initialized again on every access.
                property.GetStatements.Add(new CodeMethodReturnStatement(new CodeObjectCreateExpression(ExpressionDefinitionsName)));
                AddCodeComment(property.Comments, "Find expressions for this page");
                containerClass.Members.Add(property);
                containerClass.UserData.Add(ExpressionDefinitionsName, exprClass);
            }

            return containerClass.UserData[ExpressionDefinitionsName] as CodeTypeDeclaration;
        }

        /// <summary>
        /// Records an expression as a public field in the container's ExpressionDefinitions class.
        /// The field has the expression's own runtime type and is initialized by that type's
        /// constructor with the clauses as literal arguments. For example, a property named
        /// LoginButton with two clauses yields a LoginButton field created from those two clauses.
        /// </summary>
        private static void AddFindExpressionDefinition(string name, IFindExpression expression, CodeTypeDeclaration containingClass)
        {
            var exprClass = GenerateExpressionClass(containingClass);
            CodeMemberField input = new CodeMemberField(new CodeTypeReference(expression.GetType()), CodeGenerator.GetValidVariableName(name));
            input.Attributes = MemberAttributes.Public;
            input.InitExpression = new CodeObjectCreateExpression(new CodeTypeReference(expression.GetType()), GetFindClauses(expression).ToArray());
            exprClass.Members.Add(input);
        }



        /// <summary>
        /// Wraps each clause as a literal, keeping their order; an expression with no clauses gives
        /// an empty list and thus a call or constructor with no arguments.
        /// </summary>
        internal static List<CodePrimitiveExpression> GetFindClauses(IFindExpression findExpression)
        {
            var clauses = new List<CodePrimitiveExpression>();
            foreach (var clause in findExpression.Clauses)
            {
                clauses.Add(new CodePrimitiveExpression(clause));
            }

            return clauses;
        }

        /// <summary>
        /// Writes the text as a three-line XML documentation summary: opening element, text,
        /// closing element; the true flag marks each line as a documentation comment.
        /// </summary>
        private static void AddCodeComment(CodeCommentStatementCollection commentCol, string comment)
        {
            commentCol.Add(new CodeCommentStatement("<summary>", true));
            commentCol.Add(new CodeCommentStatement(comment, true));
            commentCol.Add(new CodeCommentStatement("</summary>", true));
        }

        // Silverlight light version
        internal static CodeCompileUnit CreateCodeCompileUnit(LightElementNode lNodeRoot, string namespaceName, string fileExtension)
        {
            // Same as the ElementNode overload, except in how the namespace is filled: Web adds
            // only Pages, and Wpf adds Applications without a Contains check, which is sufficient
            // because no other flag adds Applications first.
            CodeCompileUnit compileUnit = new CodeCompileUnit();
            compileUnit.UserData.Add("AllowLateBound", false);
            compileUnit.UserData.Add("RequireVariableDeclaration", true);

            if (!String.IsNullOrEmpty(namespaceName))
            {
                // Replace any space in the namespace name.
                namespaceName = namespaceName.Replace(" ", "_");

                // Create a namespace for the object.
                CodeNamespace codeNamespace = new CodeNamespace();
                if (fileExtension.Equals("cs", StringComparison.OrdinalIgnoreCase))
                    codeNamespace.Name = namespaceName;

                // Add A few imports.
                AddNamespaces(codeNamespace);
                compileUnit.Namespaces.Add(codeNamespace);

                s_WebTypeDeclaration = CreateElementsClass("Pages");
                s_WpfTypeDeclaration = CreateElementsClass("Applications");

                var tech = (TechnologyType)0;
                if (null != lNodeRoot && lNodeRoot.Children.Count() > 0)
                {
                    // Calls the LightElementNode overload of CodeNodes, which walks the wrapper
                    // tree.
                    tech = CodeNodes(lNodeRoot.Children, null);
                }

                if ((tech & TechnologyType.Web) != 0)
                {
                    codeNamespace.Types.Add(s_WebTypeDeclaration);
                }

                if ((tech & TechnologyType.Silverlight) != 0)
                {
                    AddSilverlightNamespaces(codeNamespace);
                }

                if ((tech & TechnologyType.Wpf) != 0)
                {
                    AddWpfNamespaces(codeNamespace);
                    codeNamespace.Types.Add(s_WpfTypeDeclaration);
                }

                // In case the tech type is none
                if ((int)tech == 0)
                {
                    codeNamespace.Types.Add(s_WebTypeDeclaration);
                    AddWpfNamespaces(codeNamespace);
                    codeNamespace.Types.Add(s_WpfTypeDeclaration);
                }
            }

            return compileUnit;
        }

        /// <summary>
        /// Mirrors the ElementNode walk and passes each wrapper's Node to the same generators, but
        /// the leaf-or-container choice and the recursion follow the wrapper's own Children rather
        /// than the wrapped node's.
        /// </summary>
        private static TechnologyType CodeNodes(IList<LightElementNode> children, CodeTypeDeclaration classDeclaration)
        {
            TechnologyType tech = (TechnologyType)0;
            var currentDeclaration = classDeclaration;

            // Used to generate an uniqu name for the pages.
            var pageNameList = new List<string>();

            /* Make sure subelement node comes after element node in the switch case
             * because the code may search for parent node in the node tree by the
             * element type
             */
            foreach (LightElementNode node in children)
            {
                switch ((NodeKind)node.Node.NodeData.Kind)
                {
                    case NodeKind.SilverlightApp:
                        currentDeclaration = GenerateContainerElementNode(node.Node, classDeclaration);
                        tech |= TechnologyType.Silverlight;
                        break;
                    case NodeKind.SubElement:
                        GenerateSubElementNode(node.Node, classDeclaration);
                        break;
                    case NodeKind.Element:
                    // The leaf test counts the wrapper's children, while GenerateElementNode and
                    // the others still read the wrapped node's data and parent.
                    case NodeKind.TargetElement:
                        // Single Element
                        if (node.Children.Count == 0)
                            GenerateElementNode(node.Node, classDeclaration);
                        else // Container element
                            currentDeclaration = GenerateContainerElementNode(node.Node, classDeclaration);
                        break;
                    case NodeKind.Frame:
                        currentDeclaration = GenerateFrameNode(node.Node, classDeclaration);
                        break;
                    case NodeKind.Page:
                    case NodeKind.PageUri:
                        currentDeclaration = GeneratePageNode(node.Node, pageNameList);
                        tech |= TechnologyType.Web;
                        break;
                    case NodeKind.Region:
                        currentDeclaration = GenerateRegionNode(node.Node, classDeclaration);
                        break;
                    case NodeKind.WpfApplication:
                        currentDeclaration = GenerateAppNode(node.Node);
                        tech |= TechnologyType.Silverlight | TechnologyType.Wpf;
                        break;
                    case NodeKind.WpfWindow:
                        currentDeclaration = GenerateWindowNode(node.Node, classDeclaration);
                        break;
                    case NodeKind.Root:
                        break;
                    default:
                        break;
                }

                // Recursively code all children too.
                if (node.Children.Count() > 0)
                {
                    // Recursion goes through wrapper children, so wrapped-node children with no
                    // wrapper are not generated by this walk.
                    tech |= CodeNodes(node.Children, currentDeclaration);
                }
            }

            return tech;
        }
    }
}
