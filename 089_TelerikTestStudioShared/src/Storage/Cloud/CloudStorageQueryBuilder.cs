/*
 * Turns a lambda whose body is a binary comparison tree into a JSON-like query text that uses
 * $and, $or and comparison tokens such as $ne, $lt and $gte. BuildQueryFromExpression passes the
 * body to ParseExpression, which recurses through And/AndAlso and Or/OrElse nodes and puts each
 * pair of sub-queries in a two-element array under the matching token. Any other node becomes a
 * leaf in BuildQuery, which writes the left side as a quoted member path and the right side as a
 * literal. Right operands that are not constants are first computed at run time by
 * EvaluateToConstant. The static token tables are filled once and only read afterwards.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;

namespace Telerik.TestStudio.Shared.Storage.Cloud
{
    public class CloudStorageQueryBuilder
    {
        /// <summary>
        /// Equal has no entry here, so an equality leaf comes out as a bare key/value pair with no
        /// operator object around the value.
        /// </summary>
        private static readonly Dictionary<ExpressionType, string> _operatorTokens;
        /// <summary>
        /// Bitwise and short-circuit forms share a token, so `a &amp; b` and `a &amp;&amp; b` give
        /// the same query.
        /// </summary>
        private static readonly Dictionary<ExpressionType, string> _conditionalTokens;

        static CloudStorageQueryBuilder()
        {
            _operatorTokens = new Dictionary<ExpressionType, string>();
            _conditionalTokens = new Dictionary<ExpressionType, string>();

            _conditionalTokens[ExpressionType.And] = "$and";
            _conditionalTokens[ExpressionType.AndAlso] = "$and";
            _conditionalTokens[ExpressionType.Or] = "$or";
            _conditionalTokens[ExpressionType.OrElse] = "$or";

            _operatorTokens[ExpressionType.NotEqual] = "$ne";
            _operatorTokens[ExpressionType.LessThan] = "$lt";
            _operatorTokens[ExpressionType.LessThanOrEqual] = "$lte";
            _operatorTokens[ExpressionType.GreaterThan] = "$gt";
            _operatorTokens[ExpressionType.GreaterThanOrEqual] = "$gte";
        }

        private readonly CloudStorageQueryValueFormatter _valueFormatter = new CloudStorageQueryValueFormatter();
        /// <summary>
        /// The doubled braces are escapes that string.Format turns into literal braces, so ("$lt",
        /// 5) gives "{ $lt : 5 }".
        /// </summary>
        private readonly string keyValueFormat = "{{ {0} : {1} }}";

        /// <summary>
        /// memberInjectionTokens maps the name of a member read straight off the parameter to an
        /// extra path segment, which is placed after that member in the rendered key.
        /// </summary>
        public string BuildQueryFromExpression<T, TResult>(Expression<Func<T, TResult>> lambdaExpression, Dictionary<string, string> memberInjectionTokens = null)
        {
            // The root expression is expected to be a binary expression.
            var rootExpression = lambdaExpression.Body as BinaryExpression;
            return ParseExpression(rootExpression, memberInjectionTokens);
        }

        private string ParseExpression(BinaryExpression binaryExpression, Dictionary<string, string> memberInjectionTokens)
        {
            // For example, `x.A == 1 && (x.B < 2 || x.C != 3)` becomes { $and : [ { "A" : 1 }, {
            // $or : [ { "B" : { $lt : 2 } }, { "C" : { $ne : 3 } } ] } ] }.
            switch (binaryExpression.NodeType)
            {
                case ExpressionType.AndAlso:
                case ExpressionType.And:
                    // Both operands of a conditional must themselves be binary expressions,
                    // because they are parsed recursively as such.
                    var leftConditionExpression = binaryExpression.Left as BinaryExpression;
                    var rightConditionExpression = binaryExpression.Right as BinaryExpression;
                    return BuildAndQuery(binaryExpression.NodeType, leftConditionExpression, rightConditionExpression, memberInjectionTokens);
                case ExpressionType.OrElse:
                case ExpressionType.Or:
                    leftConditionExpression = binaryExpression.Left as BinaryExpression;
                    rightConditionExpression = binaryExpression.Right as BinaryExpression;
                    return BuildOrQuery(binaryExpression.NodeType, leftConditionExpression, rightConditionExpression, memberInjectionTokens);
                default:
                    return BuildQuery(binaryExpression, memberInjectionTokens);
            }
        }

        /// <summary>
        /// Callers pass only And or AndAlso, so the lookup finds "$and". The empty result is
        /// reached only for a node type missing from the table.
        /// </summary>
        private string BuildAndQuery(ExpressionType conditionalType, BinaryExpression leftExpression, BinaryExpression rightExpression, Dictionary<string, string> memberInjectionTokens)
        {
            if (_conditionalTokens.TryGetValue(conditionalType, out var conditional))
            {
                var leftConditional = ParseExpression(leftExpression, memberInjectionTokens);
                var rightConditional = ParseExpression(rightExpression, memberInjectionTokens);

                // C# groups `a && b && c` as `(a && b) && c`, so longer chains nest: { $and : [ {
                // $and : [ a, b ] }, c ] }.
                var operandsValue = "[ " + leftConditional + ", " + rightConditional + " ]";

                return string.Format(keyValueFormat, conditional, operandsValue);
            }

            return string.Empty;
        }

        /// <summary>
        /// Builds the same two-element array shape as BuildAndQuery, under the "$or" token.
        /// </summary>
        private string BuildOrQuery(ExpressionType conditionalType, BinaryExpression leftExpression, BinaryExpression rightExpression, Dictionary<string, string> memberInjectionTokens)
        {
            if (_conditionalTokens.TryGetValue(conditionalType, out var conditional))
            {
                var leftConditional = ParseExpression(leftExpression, memberInjectionTokens);
                var rightConditional = ParseExpression(rightExpression, memberInjectionTokens);

                var operandsValue = "[ " + leftConditional + ", " + rightConditional + " ]";

                return string.Format(keyValueFormat, conditional, operandsValue);
            }

            return string.Empty;
        }

        private string BuildQuery(BinaryExpression binaryExpression, Dictionary<string, string> memberInjectionTokens)
        {
            Expression leftExpression = binaryExpression.Left;
            ConstantExpression rightExpression = binaryExpression.Right as ConstantExpression;

            // A right side such as a captured variable or a method call is computed to its current
            // value. It is then wrapped as a constant again, so the type switch below can read its
            // type and value.
            if (rightExpression == null)
            {
                var value = EvaluateToConstant(binaryExpression.Right);
                rightExpression = _valueFormatter.FormatValueAsConstant(value);
            }

            ExpressionType expressionType = binaryExpression.NodeType;
            var parsedLeftExpresionBuilder = new StringBuilder();

            // A bare parameter uses its own name as the key, so `s => s == "x"` gives { "s" : "x"
            // }.
            if (leftExpression is ParameterExpression)
            {
                parsedLeftExpresionBuilder.Append(((ParameterExpression)leftExpression).Name);
            }
            else
            {
                var memberInjectionPrefix = string.Empty;
                // An enum member compared with an enum value is wrapped by the C# compiler in a
                // Convert node. Unwrapping it exposes the member access underneath.
                if (leftExpression.NodeType == ExpressionType.Convert)
                {
                    leftExpression = ((UnaryExpression)leftExpression).Operand;
                }

                // Walks from the innermost member out toward the parameter, putting each name in
                // front of the text built so far.
                while (leftExpression != null)
                {
                    if (!(leftExpression is MemberExpression))
                    {
                        break;
                    }

                    var expression = (MemberExpression)leftExpression;
                    parsedLeftExpresionBuilder.Insert(0, expression.Member.Name);

                    leftExpression = expression.Expression;
                    if (leftExpression.NodeType == ExpressionType.MemberAccess)
                    {
                        // Between nested members a "{0}." placeholder is put in, and it is filled
                        // with the injection prefix afterwards. Every placeholder receives that
                        // same prefix.
                        parsedLeftExpresionBuilder.Insert(0, "{0}.");
                    }
                    else if (memberInjectionTokens != null)
                    {
                        // This runs for the member read directly off the parameter. If the lookup
                        // misses, the prefix is left null, and string.Format then renders it as
                        // empty.
                        if (memberInjectionTokens.TryGetValue(expression.Member.Name, out memberInjectionPrefix))
                        {
                            memberInjectionPrefix = memberInjectionPrefix.Insert(0, ".");
                        }
                    }
                }

                var memberValue = parsedLeftExpresionBuilder.ToString();
                parsedLeftExpresionBuilder.Clear();
                // Example: x.Address.City first builds "{0}.City", then "Address{0}.City". With
                // tokens {"Address": "meta"} the key becomes "Address.meta.City"; with no tokens
                // it becomes "Address.City".
                parsedLeftExpresionBuilder.Append(string.Format(memberValue, memberInjectionPrefix));
            }

            var parsedLeftExpresion = "\"" + parsedLeftExpresionBuilder.ToString() + "\"";
            var equalityTest = rightExpression.Value;

            // Strings and Guids are escaped and quoted through JsonConvert.ToString, and a null
            // value gives an unquoted null. DateTime values become a quoted invariant-culture
            // string. Booleans become the lowercase literals true and false.
            switch (rightExpression.Type.Name)
            {
                case "String":
                case "Guid":
                    equalityTest = equalityTest == null ? "null" : JsonConvert.ToString(Convert.ToString(equalityTest, CultureInfo.InvariantCulture));
                    break;
                case "DateTime":
                    var formattedDate = ((DateTime)equalityTest).ToString("yyyy-MM-ddTHH:mmm:ssss.fffZ", CultureInfo.InvariantCulture);
                    equalityTest = "\"" + formattedDate + "\"";
                    break;
                case "Boolean":
                    equalityTest = equalityTest.ToString().ToLower();
                    break;

            }

            // A mapped operator nests the value in an operator object, so `x.Age >= 18` gives {
            // "Age" : { $gte : 18 } }. Numbers are formatted with the invariant culture, so 1.5
            // stays "1.5".
            if (_operatorTokens.TryGetValue(expressionType, out var operatorName))
            {
                var complexOperand = string.Format(CultureInfo.InvariantCulture, this.keyValueFormat, operatorName, equalityTest);
                return string.Format(CultureInfo.InvariantCulture, this.keyValueFormat, parsedLeftExpresion, complexOperand);
            }

            return string.Format(CultureInfo.InvariantCulture, this.keyValueFormat, parsedLeftExpresion, equalityTest);
        }

        /// <summary>
        /// Members read off a constant, such as locals captured in a closure (fields of the
        /// compiler-generated closure object), and static members are read through reflection.
        /// Every other expression is compiled into a parameterless lambda and invoked, with the
        /// result boxed to object.
        /// </summary>
        private object EvaluateToConstant(Expression expression)
        {
            var memberExpression = expression as MemberExpression;
            if (memberExpression == null || (memberExpression.Expression != null && !(memberExpression.Expression is ConstantExpression)))
            {
                return Expression.Lambda<Func<object>>(Expression.Convert(expression, typeof(object))).Compile()();
            }
            // Compiling a lambda over the member expression itself gives back that same
            // MemberExpression. If it has a target, its closure constant becomes the container; a
            // static member keeps a container that the reflection call below ignores.
            var container = Expression.Constant(Expression.Lambda<Func<object>>(Expression.Constant(memberExpression, typeof(object))).Compile()(), typeof(object));

            var member = container.Value as MemberExpression;
            if (member.Expression != null)
            {
                container = member.Expression as ConstantExpression;
            }

            // A captured local is a field of the closure object. Any other member is assumed here
            // to be a property and is read with no index arguments.
            if (memberExpression.Member.MemberType == MemberTypes.Field)
            {
                return ((FieldInfo)memberExpression.Member).GetValue(container.Value);
            }
            else
            {
                return ((PropertyInfo)memberExpression.Member).GetValue(container.Value, null);
            }
        }
    }
}
