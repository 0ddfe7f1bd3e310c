using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Telerik.Windows.Data.Expressions
{
    /// <summary>
    /// Builds item.A.B[0] for a member path on a plain CLR type. An unknown member throws
    /// ArgumentException (from Expression.PropertyOrField).
    /// </summary>
    internal class PropertyAccessExpressionBuilder : MemberAccessExpressionBuilderBase
    {
        public PropertyAccessExpressionBuilder(Type itemType, string memberName)
            : base(itemType, memberName)
        {
        }

        protected override Expression CreateMemberAccessExpressionOverride()
        {
            if (this.MemberName == ".")
            {
                return this.ParameterExpression;
            }

            Expression instance = this.ParameterExpression;
            Expression body = null;
            foreach (string step in this.MemberName.Split('.').SelectMany(SplitIndexer))
            {
                Expression owner = body ?? instance;
                Expression access = step.StartsWith("[", StringComparison.Ordinal) ? CreateIndexerAccess(owner, step.Trim('[', ']')) : Expression.PropertyOrField(owner, step);
                if (body != null && this.Options.LiftMemberAccessToNull && !owner.Type.IsValueType)
                {
                    access = Expression.Condition(Expression.Equal(owner, Expression.Constant(null, owner.Type)), Expression.Default(access.Type), access);
                }
                body = access;
            }
            return body;
        }

        private static System.Collections.Generic.IEnumerable<string> SplitIndexer(string part)
        {
            int bracket = part.IndexOf('[');
            if (bracket > 0)
            {
                return new[] { part.Substring(0, bracket), part.Substring(bracket) };
            }
            return new[] { part };
        }

        private static Expression CreateIndexerAccess(Expression owner, string key)
        {
            if (owner.Type.IsArray)
            {
                return Expression.ArrayIndex(owner, Expression.Constant(int.Parse(key, System.Globalization.CultureInfo.InvariantCulture)));
            }

            foreach (PropertyInfo indexer in owner.Type.GetProperties().Where(p => p.GetIndexParameters().Length == 1))
            {
                Type parameterType = indexer.GetIndexParameters()[0].ParameterType;
                try
                {
                    object index = Convert.ChangeType(key, parameterType, System.Globalization.CultureInfo.InvariantCulture);
                    return Expression.Property(owner, indexer, Expression.Constant(index, parameterType));
                }
                catch (FormatException)
                {
                }
            }
            throw new ArgumentException("No indexer on " + owner.Type.Name + " takes " + key, "key");
        }
    }

    internal static class ExpressionBuilderFactory
    {
        /// <summary>
        /// Picks the member-access builder for the item type: data row views read columns, custom
        /// type providers read through their custom type, anything else by compiled property access.
        /// </summary>
        internal static MemberAccessExpressionBuilderBase MemberAccess(Type elementType, Type memberType, string memberName)
        {
            if (elementType.IsCompatibleWith(typeof(System.Data.DataRowView)))
            {
                return new DataRowViewFieldAccessExpressionBuilder(memberType ?? typeof(object), memberName);
            }

            if (elementType.IsCustomTypeProvider())
            {
                return new CustomTypeProviderPropertyAccessExpressionBuilder(elementType, memberType ?? typeof(object), memberName);
            }

            return new PropertyAccessExpressionBuilder(elementType, memberName);
        }
    }
}
