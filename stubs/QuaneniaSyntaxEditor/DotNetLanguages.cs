// Stands in for the C# and Visual Basic languages of the .NET add-on of the syntax editor library that 010 uses
// (not to be had here): each parses a file into the declarations 010 reads (namespaces, classes with their base
// types, methods with their attributes and bodies) and reports unbalanced blocks as syntax errors. Statements
// inside bodies are not parsed.
using System;
using System.Collections.Generic;
using System.Linq;

using QuaneniaSoftware.SyntaxEditor.Addons.DotNet.Ast;
using QuaneniaSoftware.SyntaxEditor.Addons.DotNet.Parsing;

namespace QuaneniaSoftware.SyntaxEditor
{
    /// <summary>
    /// A language that can parse files for the project resolver's source content.
    /// </summary>
    public interface ISemanticParserServiceProcessor
    {
        ICompilationUnit ParseFile(string text);
    }
}

namespace QuaneniaSoftware.SyntaxEditor.Addons.DotNet
{
    public abstract class DotNetSyntaxLanguage : SyntaxLanguage, ISemanticParserServiceProcessor
    {
        public ICompilationUnit ParseFile(string text)
        {
            return (ICompilationUnit)this.Parse(text);
        }
    }

    public class CSharpSyntaxLanguage : DotNetSyntaxLanguage
    {
        protected internal override object Parse(string text)
        {
            return new CSharpDeclarationParser(text).Parse();
        }
    }

    public class VBSyntaxLanguage : DotNetSyntaxLanguage
    {
        protected internal override object Parse(string text)
        {
            return new VBDeclarationParser(text).Parse();
        }
    }
}

namespace QuaneniaSoftware.SyntaxEditor.Addons.DotNet.Parsing
{
    internal enum TokenKind
    {
        Word,
        Literal,
        Punctuation,
        LineBreak
    }

    internal class Token
    {
        public TokenKind Kind;
        public string Text;
        public int Start;
        public int End;

        public bool Is(string text)
        {
            return this.Kind != TokenKind.Literal && this.Text == text;
        }

        public bool IsWord(string word)
        {
            return this.Kind == TokenKind.Word && string.Equals(this.Text, word, StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>
    /// Reads the declarations of a C# file.
    /// </summary>
    public class CSharpDeclarationParser
    {
        private static readonly HashSet<string> Modifiers = new HashSet<string>
        {
            "public", "private", "protected", "internal", "static", "abstract", "sealed", "partial", "virtual",
            "override", "readonly", "new", "unsafe", "async", "extern", "const", "volatile", "fixed"
        };

        private readonly string text;
        private readonly List<Token> tokens = new List<Token>();
        private readonly CompilationUnit unit = new CompilationUnit();
        private int i;

        public CSharpDeclarationParser(string text)
        {
            this.text = text;
        }

        public ICompilationUnit Parse()
        {
            this.Tokenize();
            this.unit.StartOffset = 0;
            this.unit.EndOffset = this.text.Length;
            this.ParseMembers(this.unit, true);
            return this.unit;
        }

        private void Tokenize()
        {
            int p = 0;
            bool lineStart = true;
            while (p < this.text.Length)
            {
                char c = this.text[p];
                if (c == '\n')
                {
                    lineStart = true;
                    p++;
                }
                else if (char.IsWhiteSpace(c))
                {
                    p++;
                }
                else if (c == '#' && lineStart)
                {
                    while (p < this.text.Length && this.text[p] != '\n')
                    {
                        p++;
                    }
                }
                else if (c == '/' && p + 1 < this.text.Length && this.text[p + 1] == '/')
                {
                    while (p < this.text.Length && this.text[p] != '\n')
                    {
                        p++;
                    }
                }
                else if (c == '/' && p + 1 < this.text.Length && this.text[p + 1] == '*')
                {
                    int end = this.text.IndexOf("*/", p + 2, StringComparison.Ordinal);
                    p = end < 0 ? this.text.Length : end + 2;
                }
                else
                {
                    lineStart = false;
                    int start = p;
                    TokenKind kind;
                    if (c == '"' || ((c == '@' || c == '$') && p + 1 < this.text.Length && (this.text[p + 1] == '"' || this.text[p + 1] == '@' || this.text[p + 1] == '$')))
                    {
                        bool verbatim = false;
                        while (this.text[p] != '"')
                        {
                            verbatim |= this.text[p] == '@';
                            p++;
                        }

                        p = SkipQuoted(p, '"', verbatim);
                        kind = TokenKind.Literal;
                    }
                    else if (c == '\'')
                    {
                        p = SkipQuoted(p, '\'', false);
                        kind = TokenKind.Literal;
                    }
                    else if (char.IsLetterOrDigit(c) || c == '_' || c == '@')
                    {
                        p++;
                        while (p < this.text.Length && (char.IsLetterOrDigit(this.text[p]) || this.text[p] == '_'))
                        {
                            p++;
                        }

                        kind = char.IsDigit(c) ? TokenKind.Literal : TokenKind.Word;
                    }
                    else
                    {
                        p += (c == '=' && p + 1 < this.text.Length && this.text[p + 1] == '>') ? 2 : 1;
                        kind = TokenKind.Punctuation;
                    }

                    this.tokens.Add(new Token { Kind = kind, Text = this.text.Substring(start, p - start), Start = start, End = p });
                }
            }
        }

        private int SkipQuoted(int p, char quote, bool verbatim)
        {
            p++;
            while (p < this.text.Length)
            {
                char c = this.text[p];
                if (!verbatim && c == '\\')
                {
                    p += 2;
                    continue;
                }

                if (c == quote)
                {
                    if (verbatim && p + 1 < this.text.Length && this.text[p + 1] == quote)
                    {
                        p += 2;
                        continue;
                    }

                    return p + 1;
                }

                if (!verbatim && c == '\n')
                {
                    return p;
                }

                p++;
            }

            return p;
        }

        private Token Current
        {
            get { return this.i < this.tokens.Count ? this.tokens[this.i] : null; }
        }

        private void ParseMembers(AstNode container, bool toEnd)
        {
            var attributes = new List<AttributeDeclaration>();
            int sectionStart = 0;
            while (this.Current != null)
            {
                Token t = this.Current;
                if (t.Is("}"))
                {
                    if (!toEnd)
                    {
                        return;
                    }

                    this.unit.SyntaxErrors.Add(new SyntaxError(t.Start, "Unexpected '}'."));
                    this.i++;
                    continue;
                }

                if (t.Is("["))
                {
                    if (attributes.Count == 0)
                    {
                        sectionStart = t.Start;
                    }

                    this.ParseAttributeSection(attributes);
                    continue;
                }

                if (t.Is(";"))
                {
                    this.i++;
                    continue;
                }

                int start = attributes.Count > 0 ? sectionStart : t.Start;
                if (t.Is("using") && !(container is ClassDeclaration))
                {
                    this.SkipTo(";");
                }
                else if (t.Is("namespace"))
                {
                    this.i++;
                    var ns = container.Add(new NamespaceDeclaration { StartOffset = start });
                    ns.Name = this.ReadName();
                    if (this.Current != null && this.Current.Is("{"))
                    {
                        this.i++;
                        this.ParseMembers(ns, false);
                        ns.EndOffset = this.CloseBlock(ns.StartOffset);
                    }
                    else
                    {
                        this.i++;
                        this.ParseMembers(ns, toEnd);
                        ns.EndOffset = this.text.Length;
                    }
                }
                else
                {
                    this.ParseMember(container, start, attributes);
                }

                attributes.Clear();
            }
        }

        private void ParseMember(AstNode container, int start, List<AttributeDeclaration> attributes)
        {
            while (this.Current != null && this.Current.Kind == TokenKind.Word && Modifiers.Contains(this.Current.Text))
            {
                this.i++;
            }

            Token t = this.Current;
            if (t == null)
            {
                return;
            }

            if (t.Is("class") || t.Is("struct") || t.Is("interface") || t.Is("record") || t.Is("enum"))
            {
                this.i++;
                bool isClass = t.Is("class");
                var declaration = new ClassDeclaration { StartOffset = start, Name = this.ReadName() };
                if (this.Current != null && this.Current.Is(":"))
                {
                    this.i++;
                    while (this.Current != null && !this.Current.Is("{") && !this.Current.Is("where") && !this.Current.Is(";"))
                    {
                        int typeStart = this.Current.Start;
                        string name = string.Empty;
                        int depth = 0;
                        int typeEnd = typeStart;
                        while (this.Current != null && !this.Current.Is("{") && !this.Current.Is("where") && !this.Current.Is(";") && !(depth == 0 && this.Current.Is(",")))
                        {
                            depth += this.Current.Is("<") ? 1 : this.Current.Is(">") ? -1 : 0;
                            name += this.Current.Text;
                            typeEnd = this.Current.End;
                            this.i++;
                        }

                        declaration.Add(new TypeReference { Name = name, StartOffset = typeStart, EndOffset = typeEnd });
                        if (this.Current != null && this.Current.Is(","))
                        {
                            this.i++;
                        }
                    }
                }

                while (this.Current != null && !this.Current.Is("{") && !this.Current.Is(";"))
                {
                    this.i++;
                }

                if (this.Current == null || this.Current.Is(";"))
                {
                    this.i++;
                    return;
                }

                this.i++;
                if (isClass)
                {
                    container.Add(declaration);
                    this.ParseMembers(declaration, false);
                    declaration.EndOffset = this.CloseBlock(start);
                }
                else
                {
                    this.SkipBlockFromInside(start);
                }

                return;
            }

            // a method, property, field, event, constructor or operator
            Token nameBefore = null;
            Token previous = null;
            bool sawParenthesis = false;
            int depth2 = 0;
            while (this.Current != null)
            {
                t = this.Current;
                if (depth2 == 0)
                {
                    if (t.Is("(") && !sawParenthesis)
                    {
                        sawParenthesis = true;
                        nameBefore = previous;
                    }
                    else if (t.Is("{"))
                    {
                        if (sawParenthesis && nameBefore != null && nameBefore.Kind == TokenKind.Word)
                        {
                            var method = container.Add(new MethodDeclaration { StartOffset = start, BlockStartOffset = t.Start });
                            method.Name = new QualifiedIdentifier(nameBefore.Text, new TextRange(nameBefore.Start, nameBefore.End));
                            foreach (var attribute in attributes)
                            {
                                method.Attributes.Add(attribute);
                            }

                            this.i++;
                            method.BlockEndOffset = this.SkipBlockFromInside(t.Start);
                            method.EndOffset = method.BlockEndOffset;
                        }
                        else
                        {
                            // a property or event: its accessors, then an initializer if any
                            this.i++;
                            this.SkipBlockFromInside(t.Start);
                            if (this.Current != null && this.Current.Is("="))
                            {
                                this.SkipTo(";");
                            }
                        }

                        return;
                    }
                    else if (t.Is(";") || t.Is("=>") || (t.Is("=") && !sawParenthesis))
                    {
                        this.SkipTo(";");
                        return;
                    }
                    else if (t.Is("}"))
                    {
                        return;
                    }
                }

                depth2 += (t.Is("(") || t.Is("[")) ? 1 : (t.Is(")") || t.Is("]")) ? -1 : 0;
                previous = t;
                this.i++;
            }
        }

        private void ParseAttributeSection(List<AttributeDeclaration> attributes)
        {
            Token open = this.Current;
            this.i++;
            if (this.Current != null && this.Current.Kind == TokenKind.Word && this.i + 1 < this.tokens.Count && this.tokens[this.i + 1].Is(":"))
            {
                this.i += 2;
            }

            while (this.Current != null && !this.Current.Is("]"))
            {
                var attribute = new AttributeDeclaration { StartOffset = this.Current.Start };
                string name = string.Empty;
                while (this.Current != null && (this.Current.Kind == TokenKind.Word || this.Current.Is(".")))
                {
                    name += this.Current.Text;
                    attribute.EndOffset = this.Current.End;
                    this.i++;
                }

                attribute.Name = name;
                attribute.ArgumentsTextRange = new TextRange(attribute.EndOffset, attribute.EndOffset);
                if (this.Current != null && this.Current.Is("("))
                {
                    int argumentsStart = this.Current.End;
                    this.i++;
                    int depth = 0;
                    int argumentStart = -1;
                    int argumentEnd = -1;
                    while (this.Current != null && !(depth == 0 && this.Current.Is(")")))
                    {
                        Token t = this.Current;
                        if (depth == 0 && t.Is(","))
                        {
                            if (argumentStart >= 0)
                            {
                                attribute.Arguments.Add(new TextRange(argumentStart, argumentEnd));
                            }

                            argumentStart = -1;
                        }
                        else
                        {
                            if (argumentStart < 0)
                            {
                                argumentStart = t.Start;
                            }

                            argumentEnd = t.End;
                            depth += (t.Is("(") || t.Is("[") || t.Is("{")) ? 1 : (t.Is(")") || t.Is("]") || t.Is("}")) ? -1 : 0;
                        }

                        this.i++;
                    }

                    if (argumentStart >= 0)
                    {
                        attribute.Arguments.Add(new TextRange(argumentStart, argumentEnd));
                    }

                    if (this.Current != null)
                    {
                        attribute.ArgumentsTextRange = new TextRange(argumentsStart, this.Current.Start);
                        attribute.EndOffset = this.Current.End;
                        this.i++;
                    }
                }

                attributes.Add(attribute);
                if (name.Length == 0 && this.Current != null && !this.Current.Is("]"))
                {
                    this.i++;
                }

                if (this.Current != null && this.Current.Is(","))
                {
                    this.i++;
                }
            }

            if (this.Current == null)
            {
                this.unit.SyntaxErrors.Add(new SyntaxError(open.Start, "']' expected."));
            }

            this.i++;
        }

        private QualifiedIdentifier ReadName()
        {
            if (this.Current == null || this.Current.Kind != TokenKind.Word)
            {
                int at = this.Current != null ? this.Current.Start : this.text.Length;
                this.unit.SyntaxErrors.Add(new SyntaxError(at, "Identifier expected."));
                return new QualifiedIdentifier(string.Empty, new TextRange(at, at));
            }

            int start = this.Current.Start;
            int end = this.Current.End;
            this.i++;
            while (this.i + 1 < this.tokens.Count && this.Current.Is(".") && this.tokens[this.i + 1].Kind == TokenKind.Word)
            {
                end = this.tokens[this.i + 1].End;
                this.i += 2;
            }

            if (this.Current != null && this.Current.Is("<"))
            {
                this.SkipAngles();
            }

            return new QualifiedIdentifier(this.text.Substring(start, end - start), new TextRange(start, end));
        }

        private void SkipAngles()
        {
            int depth = 0;
            do
            {
                depth += this.Current.Is("<") ? 1 : this.Current.Is(">") ? -1 : 0;
                this.i++;
            }
            while (this.Current != null && depth > 0);
        }

        private void SkipTo(string end)
        {
            int depth = 0;
            while (this.Current != null && !(depth == 0 && this.Current.Is(end)))
            {
                depth += this.Current.Is("{") ? 1 : this.Current.Is("}") ? -1 : 0;
                if (depth < 0)
                {
                    return;
                }

                this.i++;
            }

            this.i++;
        }

        /// <summary>
        /// Skips to the '}' that closes a block whose '{' was just passed; returns the offset past it.
        /// </summary>
        private int SkipBlockFromInside(int openedAt)
        {
            int depth = 1;
            while (this.Current != null)
            {
                depth += this.Current.Is("{") ? 1 : this.Current.Is("}") ? -1 : 0;
                this.i++;
                if (depth == 0)
                {
                    return this.tokens[this.i - 1].End;
                }
            }

            this.unit.SyntaxErrors.Add(new SyntaxError(openedAt, "'}' expected."));
            return this.text.Length;
        }

        private int CloseBlock(int openedAt)
        {
            if (this.Current != null && this.Current.Is("}"))
            {
                this.i++;
                return this.tokens[this.i - 1].End;
            }

            this.unit.SyntaxErrors.Add(new SyntaxError(openedAt, "'}' expected."));
            return this.text.Length;
        }
    }

    /// <summary>
    /// Reads the declarations of a Visual Basic file, statement by statement.
    /// </summary>
    public class VBDeclarationParser
    {
        private static readonly HashSet<string> Modifiers = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "Public", "Private", "Protected", "Friend", "Shared", "Overrides", "Overridable", "MustInherit",
            "NotInheritable", "Partial", "Shadows", "MustOverride", "NotOverridable", "Overloads", "ReadOnly",
            "WriteOnly", "Async", "Iterator", "Default", "Static", "Widening", "Narrowing"
        };

        private static readonly HashSet<string> Blocks = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "Namespace", "Class", "Module", "Structure", "Interface", "Enum", "Sub", "Function", "Property"
        };

        private readonly string text;
        private readonly CompilationUnit unit = new CompilationUnit();

        public VBDeclarationParser(string text)
        {
            this.text = text;
        }

        public ICompilationUnit Parse()
        {
            this.unit.StartOffset = 0;
            this.unit.EndOffset = this.text.Length;
            List<List<Token>> statements = this.Statements();
            var open = new Stack<KeyValuePair<string, AstNode>>();
            AstNode container = this.unit;
            for (int s = 0; s < statements.Count; s++)
            {
                List<Token> statement = statements[s];
                int start = statement[0].Start;
                var attributes = new List<AttributeDeclaration>();
                int k = 0;
                if (statement[0].Is("<"))
                {
                    k = this.ReadAttributes(statement, attributes);
                }

                string inBlock = open.Count > 0 ? open.Peek().Key : null;
                if (k < statement.Count && statement[k].IsWord("End") && k + 1 < statement.Count && Blocks.Contains(statement[k + 1].Text))
                {
                    string kind = statement[k + 1].Text;
                    if (inBlock != null && string.Equals(inBlock, kind, StringComparison.OrdinalIgnoreCase))
                    {
                        AstNode node = open.Pop().Value;
                        if (node is MethodDeclaration)
                        {
                            ((MethodDeclaration)node).BlockEndOffset = this.LineStart(statement[k].Start);
                        }

                        if (node != null)
                        {
                            node.EndOffset = statement[statement.Count - 1].End;
                        }

                        container = this.ContainerOf(open);
                    }
                    else if (inBlock == null || !IsBody(inBlock))
                    {
                        this.unit.SyntaxErrors.Add(new SyntaxError(statement[k].Start, "Unexpected 'End " + kind + "'."));
                    }

                    continue;
                }

                if (inBlock != null && IsBody(inBlock))
                {
                    continue;
                }

                while (k < statement.Count && Modifiers.Contains(statement[k].Text))
                {
                    k++;
                }

                if (k >= statement.Count)
                {
                    continue;
                }

                Token keyword = statement[k];
                bool mustOverride = statement.Take(k).Any(t => t.IsWord("MustOverride"));
                if (keyword.IsWord("Namespace") || keyword.IsWord("Class"))
                {
                    AstNode node;
                    QualifiedIdentifier name = this.ReadName(statement, k + 1);
                    if (keyword.IsWord("Namespace"))
                    {
                        node = container.Add(new NamespaceDeclaration { StartOffset = start, Name = name });
                    }
                    else
                    {
                        node = container.Add(new ClassDeclaration { StartOffset = start, Name = name });
                    }

                    open.Push(new KeyValuePair<string, AstNode>(keyword.Text, node));
                    container = node;
                }
                else if ((keyword.IsWord("Inherits") || keyword.IsWord("Implements")) && container is ClassDeclaration)
                {
                    string name = string.Empty;
                    int typeStart = -1;
                    int typeEnd = -1;
                    for (int j = k + 1; j <= statement.Count; j++)
                    {
                        if (j == statement.Count || statement[j].Is(","))
                        {
                            if (typeStart >= 0)
                            {
                                container.Add(new TypeReference { Name = name, StartOffset = typeStart, EndOffset = typeEnd });
                            }

                            name = string.Empty;
                            typeStart = -1;
                            continue;
                        }

                        if (typeStart < 0)
                        {
                            typeStart = statement[j].Start;
                        }

                        name += statement[j].Text;
                        typeEnd = statement[j].End;
                    }
                }
                else if (keyword.IsWord("Module") || keyword.IsWord("Structure") || keyword.IsWord("Interface") || keyword.IsWord("Enum"))
                {
                    open.Push(new KeyValuePair<string, AstNode>(keyword.Text, null));
                }
                else if ((keyword.IsWord("Sub") || keyword.IsWord("Function")) && !mustOverride && inBlock != null && !inBlock.Equals("Interface", StringComparison.OrdinalIgnoreCase))
                {
                    var method = new MethodDeclaration { StartOffset = start, BlockStartOffset = statement[statement.Count - 1].End, BlockEndOffset = -1 };
                    Token name = k + 1 < statement.Count ? statement[k + 1] : keyword;
                    method.Name = new QualifiedIdentifier(name.Text, new TextRange(name.Start, name.End));
                    foreach (var attribute in attributes)
                    {
                        method.Attributes.Add(attribute);
                    }

                    if (container != null)
                    {
                        container.Add(method);
                    }

                    open.Push(new KeyValuePair<string, AstNode>(keyword.Text, method));
                }
                else if (keyword.IsWord("Property") && !mustOverride && s + 1 < statements.Count)
                {
                    List<Token> next = statements[s + 1];
                    int n = 0;
                    while (n < next.Count && Modifiers.Contains(next[n].Text))
                    {
                        n++;
                    }

                    if (n < next.Count && (next[n].IsWord("Get") || next[n].IsWord("Set")))
                    {
                        open.Push(new KeyValuePair<string, AstNode>("Property", null));
                    }
                }
            }

            while (open.Count > 0)
            {
                this.unit.SyntaxErrors.Add(new SyntaxError(this.text.Length, "'End " + open.Pop().Key + "' expected."));
            }

            return this.unit;
        }

        private static bool IsBody(string block)
        {
            return block.Equals("Sub", StringComparison.OrdinalIgnoreCase) || block.Equals("Function", StringComparison.OrdinalIgnoreCase)
                || block.Equals("Property", StringComparison.OrdinalIgnoreCase) || block.Equals("Enum", StringComparison.OrdinalIgnoreCase);
        }

        private AstNode ContainerOf(Stack<KeyValuePair<string, AstNode>> open)
        {
            foreach (var entry in open)
            {
                if (entry.Value is NamespaceDeclaration || entry.Value is ClassDeclaration)
                {
                    return entry.Value;
                }

                if (entry.Value == null)
                {
                    return null;
                }
            }

            return this.unit;
        }

        private int LineStart(int offset)
        {
            int lineBreak = offset > 0 ? this.text.LastIndexOf('\n', offset - 1) : -1;
            return lineBreak + 1;
        }

        private QualifiedIdentifier ReadName(List<Token> statement, int k)
        {
            if (k >= statement.Count)
            {
                int at = statement[statement.Count - 1].End;
                this.unit.SyntaxErrors.Add(new SyntaxError(at, "Identifier expected."));
                return new QualifiedIdentifier(string.Empty, new TextRange(at, at));
            }

            int start = statement[k].Start;
            int end = statement[k].End;
            while (k + 2 < statement.Count && statement[k + 1].Is(".") && statement[k + 2].Kind == TokenKind.Word)
            {
                k += 2;
                end = statement[k].End;
            }

            return new QualifiedIdentifier(this.text.Substring(start, end - start), new TextRange(start, end));
        }

        /// <summary>
        /// Reads the attribute block that opens a statement; returns the index of the token after it.
        /// </summary>
        private int ReadAttributes(List<Token> statement, List<AttributeDeclaration> attributes)
        {
            int k = 1;
            while (k < statement.Count && !statement[k].Is(">"))
            {
                var attribute = new AttributeDeclaration { StartOffset = statement[k].Start, EndOffset = statement[k].End };
                string name = string.Empty;
                while (k < statement.Count && (statement[k].Kind == TokenKind.Word || statement[k].Is(".")))
                {
                    name += statement[k].Text;
                    attribute.EndOffset = statement[k].End;
                    k++;
                }

                attribute.Name = name;
                attribute.ArgumentsTextRange = new TextRange(attribute.EndOffset, attribute.EndOffset);
                if (k < statement.Count && statement[k].Is("("))
                {
                    int argumentsStart = statement[k].End;
                    k++;
                    int depth = 0;
                    int argumentStart = -1;
                    int argumentEnd = -1;
                    while (k < statement.Count && !(depth == 0 && statement[k].Is(")")))
                    {
                        if (depth == 0 && statement[k].Is(","))
                        {
                            if (argumentStart >= 0)
                            {
                                attribute.Arguments.Add(new TextRange(argumentStart, argumentEnd));
                            }

                            argumentStart = -1;
                        }
                        else
                        {
                            if (argumentStart < 0)
                            {
                                argumentStart = statement[k].Start;
                            }

                            argumentEnd = statement[k].End;
                            depth += statement[k].Is("(") ? 1 : statement[k].Is(")") ? -1 : 0;
                        }

                        k++;
                    }

                    if (argumentStart >= 0)
                    {
                        attribute.Arguments.Add(new TextRange(argumentStart, argumentEnd));
                    }

                    if (k < statement.Count)
                    {
                        attribute.ArgumentsTextRange = new TextRange(argumentsStart, statement[k].Start);
                        attribute.EndOffset = statement[k].End;
                        k++;
                    }
                }

                attributes.Add(attribute);
                if (name.Length == 0 && k < statement.Count && !statement[k].Is(">"))
                {
                    k++;
                }

                if (k < statement.Count && statement[k].Is(","))
                {
                    k++;
                }
            }

            return k + 1;
        }

        /// <summary>
        /// The file's logical lines as tokens: comments dropped, lines ended by " _" joined to the next.
        /// </summary>
        private List<List<Token>> Statements()
        {
            var statements = new List<List<Token>>();
            var current = new List<Token>();
            int p = 0;
            while (p <= this.text.Length)
            {
                char c = p < this.text.Length ? this.text[p] : '\n';
                if (c == '\n' || (c == ':' && (p + 1 >= this.text.Length || this.text[p + 1] != '=')))
                {
                    bool continued = current.Count > 0 && current[current.Count - 1].Is("_");
                    if (continued && c == '\n')
                    {
                        current.RemoveAt(current.Count - 1);
                    }
                    else if (current.Count > 0)
                    {
                        statements.Add(current);
                        current = new List<Token>();
                    }

                    p++;
                }
                else if (char.IsWhiteSpace(c))
                {
                    p++;
                }
                else if (c == '\'' || ((c == 'R' || c == 'r') && string.Compare(this.text, p, "REM ", 0, 4, StringComparison.OrdinalIgnoreCase) == 0 && (p == 0 || char.IsWhiteSpace(this.text[p - 1]))))
                {
                    while (p < this.text.Length && this.text[p] != '\n')
                    {
                        p++;
                    }
                }
                else
                {
                    int start = p;
                    TokenKind kind;
                    if (c == '"')
                    {
                        p++;
                        while (p < this.text.Length && this.text[p] != '\n')
                        {
                            if (this.text[p] == '"')
                            {
                                if (p + 1 < this.text.Length && this.text[p + 1] == '"')
                                {
                                    p += 2;
                                    continue;
                                }

                                p++;
                                break;
                            }

                            p++;
                        }

                        kind = TokenKind.Literal;
                    }
                    else if (char.IsLetterOrDigit(c) || c == '_')
                    {
                        p++;
                        while (p < this.text.Length && (char.IsLetterOrDigit(this.text[p]) || this.text[p] == '_'))
                        {
                            p++;
                        }

                        kind = char.IsDigit(c) ? TokenKind.Literal : (p - start == 1 && c == '_') ? TokenKind.Punctuation : TokenKind.Word;
                    }
                    else
                    {
                        p++;
                        kind = TokenKind.Punctuation;
                    }

                    current.Add(new Token { Kind = kind, Text = this.text.Substring(start, p - start), Start = start, End = p });
                }
            }

            return statements;
        }
    }
}
