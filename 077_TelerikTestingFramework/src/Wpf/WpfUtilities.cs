using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Telerik.TestingFramework.Wpf
{
    public static class WpfUtilities
    {
        /// <summary>
        /// The dotted member path of a property selector: () => Property gives "Property", and
        /// (Context c) => c.Demo.Sub.Value gives "Demo.Sub.Value". The chain stops at the
        /// lambda's parameter or at the captured instance. The lambda's body may also be passed.
        /// </summary>
        public static string GeneratePropertyPathString(Expression propertySelector)
        {
            if (propertySelector == null)
            {
                throw new ArgumentNullException("propertySelector");
            }

            var names = new List<string>();
            Expression expression = propertySelector is LambdaExpression ? ((LambdaExpression)propertySelector).Body : propertySelector;
            // Value-typed properties arrive boxed in a Convert node.
            while (expression is UnaryExpression && (expression.NodeType == ExpressionType.Convert || expression.NodeType == ExpressionType.ConvertChecked))
            {
                expression = ((UnaryExpression)expression).Operand;
            }
            while (expression is MemberExpression)
            {
                var member = (MemberExpression)expression;
                // A member of a closure constant is the captured variable ("this" or a local), not
                // part of the path.
                if (member.Expression is ConstantExpression && names.Count > 0)
                {
                    break;
                }
                names.Insert(0, member.Member.Name);
                expression = member.Expression;
            }
            if (names.Count == 0)
            {
                throw new ArgumentException("The expression does not select a property or field.", "propertySelector");
            }
            return string.Join(".", names);
        }
    }
}
