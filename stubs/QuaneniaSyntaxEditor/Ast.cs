// Stands in for the syntax tree of the .NET add-on of the syntax editor library that 010 uses (not to be had
// here): the compilation unit of a C# or Visual Basic file with its namespaces, classes (their base types and
// methods) and the methods' attributes, each with the offsets it spans in the document.
using System.Collections.Generic;

namespace QuaneniaSoftware.SyntaxEditor
{
    public interface IAstNode
    {
        IAstNode ParentNode { get; }

        IList<IAstNode> ChildNodes { get; }

        int StartOffset { get; }

        int EndOffset { get; }
    }

    /// <summary>
    /// The semantic parse data of a document: its syntax tree and the syntax errors met.
    /// </summary>
    public interface ICompilationUnit : IAstNode
    {
        bool HasErrors { get; }

        IList<SyntaxError> SyntaxErrors { get; }

        int ChildNodeCount { get; }

        IAstNode RootNode { get; }
    }

    public class SyntaxError
    {
        public SyntaxError(int offset, string description)
        {
            this.Offset = offset;
            this.Description = description;
        }

        public int Offset { get; }

        public string Description { get; }

        public override string ToString()
        {
            return string.Format("({0}) {1}", this.Offset, this.Description);
        }
    }
}

namespace QuaneniaSoftware.SyntaxEditor.Addons.DotNet.Ast
{
    public abstract class AstNode : IAstNode
    {
        private readonly List<IAstNode> children = new List<IAstNode>();

        public IAstNode ParentNode { get; internal set; }

        public IList<IAstNode> ChildNodes
        {
            get { return this.children; }
        }

        public int ChildNodeCount
        {
            get { return this.children.Count; }
        }

        public int StartOffset { get; internal set; }

        public int EndOffset { get; internal set; }

        public TextRange TextRange
        {
            get { return new TextRange(this.StartOffset, this.EndOffset); }
        }

        internal T Add<T>(T child) where T : AstNode
        {
            child.ParentNode = this;
            this.children.Add(child);
            return child;
        }
    }

    /// <summary>
    /// A name as written in the file, with the range it takes.
    /// </summary>
    public class QualifiedIdentifier
    {
        public QualifiedIdentifier(string text, TextRange textRange)
        {
            this.Text = text;
            this.TextRange = textRange;
        }

        public string Text { get; }

        public TextRange TextRange { get; }

        public override string ToString()
        {
            return this.Text;
        }
    }

    public class CompilationUnit : AstNode, ICompilationUnit
    {
        private readonly List<SyntaxError> errors = new List<SyntaxError>();

        public bool HasErrors
        {
            get { return this.errors.Count > 0; }
        }

        public IList<SyntaxError> SyntaxErrors
        {
            get { return this.errors; }
        }

        public IAstNode RootNode
        {
            get { return this; }
        }
    }

    public class NamespaceDeclaration : AstNode
    {
        public QualifiedIdentifier Name { get; internal set; }
    }

    public class ClassDeclaration : AstNode
    {
        public QualifiedIdentifier Name { get; internal set; }

        /// <summary>
        /// The name with the namespaces and classes that hold it.
        /// </summary>
        public string FullName
        {
            get
            {
                string name = this.Name.Text;
                for (IAstNode parent = this.ParentNode; parent != null; parent = parent.ParentNode)
                {
                    if (parent is NamespaceDeclaration)
                    {
                        name = ((NamespaceDeclaration)parent).Name.Text + "." + name;
                    }
                    else if (parent is ClassDeclaration)
                    {
                        name = ((ClassDeclaration)parent).Name.Text + "." + name;
                    }
                }

                return name;
            }
        }
    }

    /// <summary>
    /// A base type or interface a class names.
    /// </summary>
    public class TypeReference : AstNode
    {
        public string Name { get; internal set; }
    }

    public class AttributeDeclaration : AstNode
    {
        private readonly List<TextRange> arguments = new List<TextRange>();

        public string Name { get; internal set; }

        /// <summary>
        /// Each argument's range (without the white space around it), in order.
        /// </summary>
        public IList<TextRange> Arguments
        {
            get { return this.arguments; }
        }

        /// <summary>
        /// The range between the parentheses (empty when the attribute has none).
        /// </summary>
        public TextRange ArgumentsTextRange { get; internal set; }
    }

    public class MethodDeclaration : AstNode
    {
        private readonly List<AttributeDeclaration> attributes = new List<AttributeDeclaration>();

        public QualifiedIdentifier Name { get; internal set; }

        public IList<AttributeDeclaration> Attributes
        {
            get { return this.attributes; }
        }

        /// <summary>
        /// Where the body opens: the offset of '{' (C#) or the end of the declaration line (Visual Basic).
        /// </summary>
        public int BlockStartOffset { get; internal set; }

        /// <summary>
        /// Where the body closes: just past '}' (C#) or the start of the End line (Visual Basic); -1 for a method
        /// with no body.
        /// </summary>
        public int BlockEndOffset { get; internal set; }
    }
}
