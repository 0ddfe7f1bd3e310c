/*
 * Evaluates boolean condition strings such as "A and !B" against a set of defined symbols. Parse
 * turns the text into postfix order with the shunting-yard method, the private Evaluate reduces
 * that list on a stack of Constant values, and the public Evaluate runs the two in turn; when the
 * result is false it records the identifiers that are not reserved in MismatchedSymbols. The
 * nested token classes at the bottom model operands, parentheses and operators, and operators,
 * parentheses and constants are singletons compared by reference. MismatchedSymbols is
 * per-instance state that grows across calls and is never cleared here.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Telerik.BuildTasks
{
    public class ConditionEvaluator : IConditionEvaluator
    {
        /// <summary>
        /// Names that are never recorded as mismatched when a condition is false. The list is
        /// shared by all instances and filled once by the static constructor, and List.Contains
        /// makes each lookup a linear, case-sensitive scan.
        /// </summary>
        private static readonly ICollection<string> reservedConditionValues;

        static ConditionEvaluator()
        {
            reservedConditionValues = new List<string>();

            InitializeDefaultConditionValues();
        }

        public ConditionEvaluator() : this(null)
        {
        }

        public ConditionEvaluator(IEnumerable<string> definedSymbols)
        {
            // The HashSet constructor copies the given symbols, so later changes to the caller's
            // sequence do not affect evaluation. Duplicates collapse, null gives an empty set, and
            // lookups use the default case-sensitive string comparison.
            this.DefinedSymbols = definedSymbols != null ? new HashSet<string>(definedSymbols) : new HashSet<string>();
            // Starts empty and is only added to, by the public Evaluate.
            this.MismatchedSymbols = new HashSet<string>();
        }

        /// <summary>
        /// The set itself is exposed, so a caller can add or remove symbols between evaluations and
        /// the next call sees the change.
        /// </summary>
        public ICollection<string> DefinedSymbols { get; private set; }

        /// <summary>
        /// Accumulates identifiers from every condition that evaluated to false, over all calls on
        /// this instance.
        /// </summary>
        public ICollection<string> MismatchedSymbols { get; private set; }

        private static void InitializeDefaultConditionValues()
        {
            reservedConditionValues.Add("OfficeBlack");
            reservedConditionValues.Add("OfficeBlue");
            reservedConditionValues.Add("OfficeSilver");
            reservedConditionValues.Add("Summer");
            reservedConditionValues.Add("Transparent");
            reservedConditionValues.Add("Vista");
            reservedConditionValues.Add("Windows7");
            reservedConditionValues.Add("ExpressionDark");
            reservedConditionValues.Add("Windows8");
            reservedConditionValues.Add("Windows8Touch");
            reservedConditionValues.Add("Office2013");
            reservedConditionValues.Add("Modern");
            reservedConditionValues.Add("VisualStudio2013");
            reservedConditionValues.Add("Green");
            reservedConditionValues.Add("Office2016");
            reservedConditionValues.Add("Office2016Touch");
            reservedConditionValues.Add("Material");
            reservedConditionValues.Add("Fluent");
            reservedConditionValues.Add("Crystal");
            reservedConditionValues.Add("VisualStudio2019");
            reservedConditionValues.Add("WPF");
            reservedConditionValues.Add("WPF35");
            reservedConditionValues.Add("Silverlight");
            reservedConditionValues.Add("SLPlatform");
            reservedConditionValues.Add("ThemeType");
            reservedConditionValues.Add("AssemblyVersion");
            reservedConditionValues.Add("GenerateImplicitStyles");
            reservedConditionValues.Add("GenerateVersionSpecificTheme");
            reservedConditionValues.Add("IsExternalTheme");
            reservedConditionValues.Add("IsControlsAssembly");
            reservedConditionValues.Add("QSF");
        }

        /// <summary>
        /// A name that is not defined reads as false rather than causing an error.
        /// </summary>
        private bool QueryVariableValue(string identifier)
        {
            return this.DefinedSymbols != null && DefinedSymbols.Contains(identifier);
        }

        /// <summary>
        /// Exceptions from parsing or evaluating propagate before anything is recorded, so
        /// malformed input never adds mismatches.
        /// </summary>
        public bool Evaluate(string input)
        {
            List<Token> tokens = this.Parse(input);
            bool result = this.Evaluate(tokens);

            // Every unreserved identifier in the condition is recorded, not only the undefined
            // ones. With only A defined, "A and B" is false and both A and B are added. The words
            // true and false are not in the reserved list, so they are recorded too.
            if (!result)
            {
                // The unreserved symbols are mismatched.
                var unreservedSymbols = tokens
                    .Where(token => token is Identifier && !reservedConditionValues.Contains(token.ToString()));

                // HashSet.Add ignores duplicates, so a symbol seen in several failed conditions
                // appears once.
                foreach (var symbol in unreservedSymbols)
                {
                    this.MismatchedSymbols.Add(symbol.ToString());
                }
            }

            return result;
        }

        /// <summary>
        /// Reduces postfix tokens. Each identifier becomes a Constant, and as soon as an operator
        /// lands on top it pops its one or two operands and pushes the result. For "A and !B or C"
        /// with only A defined, the postfix is A B ! and C or. The stack goes T, T F, T T, T, T F,
        /// T, so the result is true.
        /// </summary>
        private bool Evaluate(List<Token> result)
        {
            Stack<Token> operandStack = new Stack<Token>();

            foreach (var token in result)
            {
                Identifier identifier = token as Identifier;

                if (identifier == null)
                {
                    // Only operators reach this branch, because Parse emits nothing but
                    // identifiers and operators.
                    operandStack.Push(token);
                }
                else
                {
                    Constant value = this.QueryIdentifierValue(identifier);

                    operandStack.Push(value);
                }

                // The stack cannot be empty here because a token was just pushed. After one
                // reduction the top is a Constant again, so the loop body runs at most once per
                // token.
                while (operandStack.Peek() is Operator)
                {
                    Token toProcess = operandStack.Pop();

                    var unaryOperator = toProcess as UnaryOperator;
                    var binaryOperator = toProcess as BinaryOperator;

                    if (unaryOperator != null)
                    {
                        // Stack.Pop throws InvalidOperationException when an operator lacks
                        // operands. For example, "A and" gives the postfix A and, which leaves
                        // nothing for the left operand.
                        var value = (Constant)operandStack.Pop();

                        operandStack.Push(unaryOperator.Evaluate(value));
                    }
                    else if (binaryOperator != null)
                    {
                        // Right is popped first because it was pushed last.
                        var right = (Constant)operandStack.Pop();
                        var left = (Constant)operandStack.Pop();

                        operandStack.Push(binaryOperator.Evaluate(left, right));
                    }
                    else
                    {
                        throw new Exception("Unimplemented operator.");
                    }
                }
            }

            // Two operands with no operator between them, such as "A B", leave two values and are
            // rejected here.
            if (operandStack.Count > 1)
            {
                throw new Exception("Missing operators.");
            }

            // Empty or all-space input leaves the stack empty, and Peek throws
            // InvalidOperationException.
            var final = operandStack.Peek();

            return ((Constant)final).Value;
        }

        /// <summary>
        /// The literals true and false match case-sensitively, so "True" is looked up as an
        /// ordinary symbol name.
        /// </summary>
        private Constant QueryIdentifierValue(Identifier identifier)
        {
            if (identifier.Name == "true")
            {
                return Constant.True;
            }
            else if (identifier.Name == "false")
            {
                return Constant.False;
            }

            bool value = this.QueryVariableValue(identifier.Name);
            
            return Constant.FromBoolean(value);
        }

        /// <summary>
        /// Identifiers go straight to the output list. Operators wait on a stack until a later
        /// operator that binds no tighter, or a closing parenthesis, releases them. For "A and !B
        /// or C" the output is A B ! and C or.
        /// </summary>
        private List<Token> Parse(string input)
        {
            int scanner = 0;

            List<Token> result = new List<Token>();
            Stack<Token> operators = new Stack<Token>();

            Identifier identifier;
            Operator oper;

            while (scanner < input.Length)
            {
                // Operators are tried before identifiers, so the words and and or are taken as
                // operators rather than as identifier names.
                if (ScanOperator(input, ref scanner, out oper))
                {
                    while (operators.Any())
                    {
                        Operator peeked = operators.Peek() as Operator;

                        // Pops while the stacked operator binds tighter, or equally tight when the
                        // incoming operator is left-associative. An opening parenthesis is not an
                        // Operator, so peeked is null there and popping stops. For example, or (1)
                        // arriving over and (2) pops and, while a second ! (5, right-associative)
                        // stays stacked on the first, so "!!A" becomes A ! !.
                        if (peeked != null &&
                            ((oper.Associativity == Associativity.Left && oper.Precedence <= peeked.Precedence) ||
                             (oper.Precedence < peeked.Precedence)))
                        {
                            result.Add(operators.Pop());
                        }
                        else
                        {
                            break;
                        }
                    }

                    operators.Push(oper);
                }
                else if (ScanOpeningParentheses(input, ref scanner))
                {
                    // The parenthesis sits on the operator stack as a barrier and is later found
                    // by reference to the singleton.
                    operators.Push(OpeningParenteses.Instance);
                }
                else if (ScanClosingParentheses(input, ref scanner))
                {
                    // On ")" operators are released until the matching "(" is reached. That
                    // parenthesis is then popped and discarded and never enters the output.
                    bool parentesesOpeningFound = false;

                    while (operators.Any())
                    {
                        Token token = operators.Peek();

                        if (token == OpeningParenteses.Instance)
                        {
                            parentesesOpeningFound = true;
                            break;
                        }

                        result.Add(operators.Pop());
                    }

                    // A ")" with no "(" below it throws, and scanner already points past the ")".
                    if (!parentesesOpeningFound)
                    {
                        throw new Exception(string.Format("Parentheses mismatched at position '{0}'", scanner));
                    }

                    operators.Pop();
                }
                else if (ScanIdentifier(input, ref scanner, out identifier))
                {
                    result.Add(identifier);
                }
                else if (ScanWhitespace(input, ref scanner))
                {
                    continue;
                }
                else
                {
                    // Any other character stops parsing. This includes a tab, a lone "=", "&" and
                    // a digit at the start of a word.
                    throw new Exception(string.Format("Unexpected token at position {0}", scanner));
                }
            }

            // Remaining operators are flushed in stack order. An opening parenthesis still stacked
            // means an unclosed "(" and throws.
            while (operators.Any())
            {
                Token token = operators.Peek();

                if (token == OpeningParenteses.Instance || token == ClosingParenteses.Instance)
                {
                    throw new Exception("Parentheses mismatched.");
                }

                result.Add(operators.Pop());
            }

            return result;
        }

        private static bool ScanOpeningParentheses(string input, ref int scanner)
        {
            return TryScan(input, ref scanner, "(");
        }

        private static bool ScanClosingParentheses(string input, ref int scanner)
        {
            return TryScan(input, ref scanner, ")");
        }

        /// <summary>
        /// "==" and "!=" are tried before "!" so that "!=" is not split into a negation and a stray
        /// "=". Matching is case-sensitive, so "AND" scans as an identifier.
        /// </summary>
        private static bool ScanOperator(string input, ref int scanner, out Operator oper)
        {
            if (TryScan(input, ref scanner, "=="))
            {
                oper = OperatorEquality.Instance;
                return true;
            }

            if (TryScan(input, ref scanner, "!="))
            {
                oper = OperatorInequality.Instance;
                return true;
            }

            if (TryScan(input, ref scanner, "!"))
            {
                oper = OperatorNegation.Instance;
                return true;
            }

            if (TryScan(input, ref scanner, "and"))
            {
                oper = OperatorAnd.Instance;
                return true;
            }

            if (TryScan(input, ref scanner, "or"))
            {
                oper = OperatorOr.Instance;
                return true;
            }

            oper = null;
            return false;
        }

        /// <summary>
        /// Compares the exact text at scanner and advances past it only on a match. The length
        /// check keeps Substring in range near the end of input. For example, in "A or" with
        /// scanner at 2, "or" fits because 2 + 2 &lt;= 4, and scanner becomes 4.
        /// </summary>
        private static bool TryScan(string input, ref int scanner, string match)
        {
            if (input.Length >= (scanner + match.Length) && input.Substring(scanner, match.Length) == match)
            {
                scanner += match.Length;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Called only while scanner &lt; input.Length, so the first index is in range. It consumes
        /// the longest run of ASCII letters, digits and underscores that starts with a letter or
        /// underscore.
        /// </summary>
        private static bool ScanIdentifier(string input, ref int scanner, out Identifier identifier)
        {
            char c = input[scanner];

            if (IsLeadingIdentifierChar(c))
            {
                int start = scanner;

                while (scanner < input.Length && IsIdentifierChar(input[scanner]))
                {
                    scanner += 1;
                }

                string name = input.Substring(start, scanner - start);

                identifier = new Identifier(name);

                return true;
            }

            identifier = null;
            return false;
        }

        private static bool IsLeadingIdentifierChar(char c)
        {
            bool result = (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || c == '_';

            return result;
        }

        private static bool IsIdentifierChar(char c)
        {
            bool result = IsLeadingIdentifierChar(c) || (c >= '0' && c <= '9');

            return result;
        }

        /// <summary>
        /// Only the space character counts as whitespace.
        /// </summary>
        private static bool ScanWhitespace(string input, ref int scanner)
        {
            if (input[scanner] == ' ')
            {
                scanner++;
                return true;
            }

            return false;
        }

        private enum Associativity
        {
            Left,
            Right
        }

        private abstract class Token
        {
            protected Token()
            {
            }
        }

        private abstract class Value : Token
        {
            protected Value()
            {
            }
        }

        /// <summary>
        /// Only the two shared instances exist, and FromBoolean returns one of them, so equal
        /// constants are the same object. ToString gives "True" or "False" through the invariant
        /// culture.
        /// </summary>
        private sealed class Constant : Value
        {
            public static readonly Constant True = new Constant(true);
            public static readonly Constant False = new Constant(false);

            private Constant(bool value)
            {
                this.Value = value;
            }

            public bool Value { get; private set; }

            internal static Constant FromBoolean(bool value)
            {
                return value ? True : False;
            }

            public override string ToString()
            {
                return Convert.ToString(this.Value, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// ToString returns the raw name, which the public Evaluate uses when recording mismatches.
        /// </summary>
        private sealed class Identifier : Value
        {
            public Identifier(string name)
            {
                this.Name = name;
            }

            public string Name { get; private set; }

            public override string ToString()
            {
                return this.Name;
            }
        }

        private sealed class OpeningParenteses : Token
        {
            public static readonly OpeningParenteses Instance = new OpeningParenteses();

            private OpeningParenteses()
            {
            }

            public override string ToString()
            {
                return "(";
            }
        }

        private sealed class ClosingParenteses : Token
        {
            public static readonly ClosingParenteses Instance = new ClosingParenteses();

            private ClosingParenteses()
            {
            }

            public override string ToString()
            {
                return ")";
            }
        }

        /// <summary>
        /// A higher Precedence binds tighter: ! 5, == 4, != 3, and 2, or 1. So "A != B == C" means
        /// A != (B == C), and "A or B and C" means A or (B and C).
        /// </summary>
        private abstract class Operator : Token
        {
            public abstract Associativity Associativity { get; }

            public abstract int Precedence { get; }
        }

        private abstract class UnaryOperator : Operator
        {
            public abstract Constant Evaluate(Constant value);
        }

        /// <summary>
        /// Right associativity keeps stacked negations waiting until their operand arrives.
        /// </summary>
        private sealed class OperatorNegation : UnaryOperator
        {
            public static readonly OperatorNegation Instance = new OperatorNegation();

            private OperatorNegation()
            {
            }

            public override Associativity Associativity
            {
                get
                {
                    return Associativity.Right;
                }
            }

            public override int Precedence
            {
                get
                {
                    return 5;
                }
            }

            public override string ToString()
            {
                return "!";
            }

            public override Constant Evaluate(Constant value)
            {
                return Constant.FromBoolean(!value.Value);
            }
        }

        private abstract class BinaryOperator : Operator
        {
            public abstract Constant Evaluate(Constant left, Constant right);
        }

        /// <summary>
        /// Compares truth values, so false == false yields true.
        /// </summary>
        private sealed class OperatorEquality : BinaryOperator
        {
            public static readonly OperatorEquality Instance = new OperatorEquality();

            private OperatorEquality()
            {
            }

            public override int Precedence
            {
                get
                {
                    return 4;
                }
            }

            public override Associativity Associativity
            {
                get
                {
                    return Associativity.Left;
                }
            }

            public override string ToString()
            {
                return "==";
            }

            public override Constant Evaluate(Constant left, Constant right)
            {
                return Constant.FromBoolean(left.Value == right.Value);
            }
        }

        private sealed class OperatorInequality : BinaryOperator
        {
            public static readonly OperatorInequality Instance = new OperatorInequality();

            private OperatorInequality()
            {
            }

            public override int Precedence
            {
                get
                {
                    return 3;
                }
            }

            public override Associativity Associativity
            {
                get
                {
                    return Associativity.Left;
                }
            }

            public override string ToString()
            {
                return "!=";
            }

            public override Constant Evaluate(Constant left, Constant right)
            {
                return Constant.FromBoolean(left.Value != right.Value);
            }
        }

        /// <summary>
        /// Parsed from the word and, while ToString gives "&amp;&amp;".
        /// </summary>
        private sealed class OperatorAnd : BinaryOperator
        {
            public static readonly OperatorAnd Instance = new OperatorAnd();

            private OperatorAnd()
            {
            }

            public override Associativity Associativity
            {
                get
                {
                    return Associativity.Left;
                }
            }

            public override int Precedence
            {
                get
                {
                    return 2;
                }
            }

            public override string ToString()
            {
                return "&&";
            }

            public override Constant Evaluate(Constant left, Constant right)
            {
                return Constant.FromBoolean(left.Value && right.Value);
            }
        }

        /// <summary>
        /// Parsed from the word or, while ToString gives "||"; it has the lowest precedence, so it
        /// is applied last.
        /// </summary>
        private sealed class OperatorOr : BinaryOperator
        {
            public static readonly OperatorOr Instance = new OperatorOr();

            private OperatorOr()
            {
            }

            public override Associativity Associativity
            {
                get
                {
                    return Associativity.Left;
                }
            }

            public override int Precedence
            {
                get
                {
                    return 1;
                }
            }

            public override string ToString()
            {
                return "||";
            }

            public override Constant Evaluate(Constant left, Constant right)
            {
                return Constant.FromBoolean(left.Value || right.Value);
            }
        }
    }
}
