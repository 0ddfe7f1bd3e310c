using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Telerik.Expressions;
using Telerik.Expressions.Engine;

namespace Telerik.Windows.Data.Expressions
{
    /// <summary>
    /// An expression read from text (a rule's condition in XAML) whose names are not yet bound to a
    /// type: FuncCache binds them to the members of each item type it meets.
    /// </summary>
    public sealed class UnboundExpression : Expression
    {
        internal UnboundExpression(string text, ExpressionNode node)
        {
            this.Text = text;
            this.Node = node;
        }

        public string Text { get; private set; }

        internal ExpressionNode Node { get; private set; }

        public override ExpressionType NodeType
        {
            get { return ExpressionType.Extension; }
        }

        public override Type Type
        {
            get { return typeof(object); }
        }

        public override string ToString()
        {
            return this.Text;
        }
    }

    /// <summary>
    /// Turns a parsed expression into a typed expression over an item: names are the item's
    /// properties or fields, calls are the runtime's functions, and the operands of an operator are
    /// brought to one type first (numbers to the wider one, a value to its nullable form).
    /// </summary>
    internal static class ExpressionBinder
    {
        private static readonly ClrExpressionRuntime Runtime = ClrExpressionRuntime.CreateDefault();

        private static readonly Type[] NumericTypes =
        {
            typeof(byte), typeof(sbyte), typeof(short), typeof(ushort), typeof(int), typeof(uint),
            typeof(long), typeof(ulong), typeof(float), typeof(double), typeof(decimal)
        };

        /// <summary>
        /// Null when a name is not a member of the item's type or the operands don't fit.
        /// </summary>
        public static Expression TryBind(ExpressionNode node, Expression item)
        {
            try
            {
                return Bind(node, item);
            }
            catch (InvalidOperationException)
            {
                return null;
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        private static Expression Bind(ExpressionNode node, Expression item)
        {
            switch (node.Kind)
            {
                case ExpressionNodeKind.Constant:
                    return Expression.Constant(node.Value);
                case ExpressionNodeKind.Identifier:
                    return Expression.PropertyOrField(item, node.Name);
                case ExpressionNodeKind.Member:
                    return Expression.PropertyOrField(Bind(node.Children[0], item), node.Name);
                case ExpressionNodeKind.Unary:
                    Expression operand = Bind(node.Children[0], item);
                    return node.Name == "!" ? Expression.Not(ToBoolean(operand)) : (Expression)Expression.Negate(operand);
                case ExpressionNodeKind.Call:
                    return BindCall(node, item);
                default:
                    return BindBinary(node.Name, Bind(node.Children[0], item), Bind(node.Children[1], item));
            }
        }

        private static Expression BindCall(ExpressionNode node, Expression item)
        {
            FunctionDefinition function = Runtime.GlobalScope.Functions.FirstOrDefault(f => f.Name == node.Name && f.Method.GetParameters().Length == node.Children.Count);
            if (function == null)
            {
                throw new InvalidOperationException("Unknown function '" + node.Name + "'.");
            }

            IEnumerable<Expression> arguments = node.Children.Select(child => (Expression)Expression.Convert(Bind(child, item), typeof(double)));
            return Expression.Call(function.Method, arguments);
        }

        private static Expression BindBinary(string op, Expression left, Expression right)
        {
            if (op == "&&")
            {
                return Expression.AndAlso(ToBoolean(left), ToBoolean(right));
            }

            if (op == "||")
            {
                return Expression.OrElse(ToBoolean(left), ToBoolean(right));
            }

            if (op == "+" && (left.Type == typeof(string) || right.Type == typeof(string)))
            {
                MethodInfo concat = typeof(string).GetMethod("Concat", new[] { typeof(object), typeof(object) });
                return Expression.Call(concat, Expression.Convert(left, typeof(object)), Expression.Convert(right, typeof(object)));
            }

            Unify(ref left, ref right);

            if (left.Type == typeof(string) && (op == "<" || op == "<=" || op == ">" || op == ">="))
            {
                MethodInfo compare = typeof(string).GetMethod("CompareOrdinal", new[] { typeof(string), typeof(string) });
                left = Expression.Call(compare, left, right);
                right = Expression.Constant(0);
            }

            switch (op)
            {
                case "==": return Expression.Equal(left, right);
                case "!=": return Expression.NotEqual(left, right);
                case "<": return Expression.LessThan(left, right);
                case "<=": return Expression.LessThanOrEqual(left, right);
                case ">": return Expression.GreaterThan(left, right);
                case ">=": return Expression.GreaterThanOrEqual(left, right);
                case "+": return Expression.Add(left, right);
                case "-": return Expression.Subtract(left, right);
                case "*": return Expression.Multiply(left, right);
                case "/": return Expression.Divide(left, right);
                default: return Expression.Modulo(left, right);
            }
        }

        /// <summary>
        /// Brings both operands to one type: a null constant takes the other side's (nullable)
        /// type, a constant is converted to the other side's type, numbers go to the wider of the
        /// two, and a value meets a nullable of its type as that nullable.
        /// </summary>
        private static void Unify(ref Expression left, ref Expression right)
        {
            if (left.Type == right.Type)
            {
                return;
            }

            if (IsNullConstant(left) || IsNullConstant(right))
            {
                Expression other = IsNullConstant(left) ? right : left;
                Type target = other.Type.IsValueType && Nullable.GetUnderlyingType(other.Type) == null ? typeof(Nullable<>).MakeGenericType(other.Type) : other.Type;
                left = IsNullConstant(left) ? Expression.Constant(null, target) : Expression.Convert(left, target);
                right = IsNullConstant(right) ? Expression.Constant(null, target) : Expression.Convert(right, target);
                return;
            }

            Type leftCore = Nullable.GetUnderlyingType(left.Type) ?? left.Type;
            Type rightCore = Nullable.GetUnderlyingType(right.Type) ?? right.Type;
            bool nullable = leftCore != left.Type || rightCore != right.Type;

            Type common;
            if (leftCore == rightCore)
            {
                common = leftCore;
            }
            else if (left is ConstantExpression && !(right is ConstantExpression) && CanChange(((ConstantExpression)left).Value, rightCore))
            {
                common = rightCore;
            }
            else if (right is ConstantExpression && !(left is ConstantExpression) && CanChange(((ConstantExpression)right).Value, leftCore))
            {
                common = leftCore;
            }
            else if (IsNumeric(leftCore) && IsNumeric(rightCore))
            {
                common = Array.IndexOf(NumericTypes, leftCore) > Array.IndexOf(NumericTypes, rightCore) ? leftCore : rightCore;
                if (common == typeof(decimal) && (leftCore == typeof(double) || leftCore == typeof(float) || rightCore == typeof(double) || rightCore == typeof(float)))
                {
                    common = typeof(double);
                }
            }
            else
            {
                return;
            }

            Type unifiedType = nullable && common.IsValueType ? typeof(Nullable<>).MakeGenericType(common) : common;
            left = ConvertTo(left, unifiedType);
            right = ConvertTo(right, unifiedType);
        }

        private static Expression ConvertTo(Expression expression, Type type)
        {
            if (expression.Type == type)
            {
                return expression;
            }

            ConstantExpression constant = expression as ConstantExpression;
            if (constant != null)
            {
                Type core = Nullable.GetUnderlyingType(type) ?? type;
                object value = core.IsEnum ? Enum.Parse(core, Convert.ToString(constant.Value, CultureInfo.InvariantCulture)) : Convert.ChangeType(constant.Value, core, CultureInfo.InvariantCulture);
                return Expression.Constant(value, type);
            }

            return Expression.Convert(expression, type);
        }

        private static bool CanChange(object value, Type type)
        {
            if (value == null)
            {
                return false;
            }

            if (type.IsEnum)
            {
                return value is string && Enum.GetNames(type).Contains((string)value);
            }

            if (!IsNumeric(type) || !(value is decimal))
            {
                return false;
            }

            // A number takes the member's type only when that keeps its value (30 for an int
            // member; 30.5 goes the other way, to the wider type).
            try
            {
                return Convert.ToDecimal(Convert.ChangeType(value, type, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture) == (decimal)value;
            }
            catch (OverflowException)
            {
                return false;
            }
        }

        private static bool IsNumeric(Type type)
        {
            return Array.IndexOf(NumericTypes, type) >= 0;
        }

        private static bool IsNullConstant(Expression expression)
        {
            ConstantExpression constant = expression as ConstantExpression;
            return constant != null && constant.Value == null && constant.Type == typeof(object);
        }

        private static Expression ToBoolean(Expression expression)
        {
            return expression.Type == typeof(bool) ? expression : Expression.Convert(expression, typeof(bool));
        }
    }
}
