/*
 * Builds expression trees that read a named column from a DataRowView by calling
 * DataRowViewExtensions.Field<T> with the column name as a constant. The item type is fixed to
 * DataRowView, and the requested member type decides which T the call is closed on.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;
using Telerik.Windows.Data;
using System.Data;
using Telerik.Windows.Data.Extensions;

namespace Telerik.Windows.Data.Expressions
{
    internal class DataRowViewFieldAccessExpressionBuilder : MemberAccessExpressionBuilderBase
    {
        private static readonly MethodInfo DataRowViewFieldMethod = typeof(DataRowViewExtensions).GetMethod("Field", new Type[] { typeof(DataRowView), typeof(string) });
        
        private readonly Type columnDataType;

        public DataRowViewFieldAccessExpressionBuilder(Type memberType, string memberName)
            : base(typeof(DataRowView), memberName)
        {
            // For example, a requested int column is read as int?, while string or int? is kept as
            // given.
            if (memberType.IsValueType && !memberType.IsNullableType())
            {
                // This is a value type and it is not nullable.
                // Since there could be a null value in the underlying table, 
                // we'll use nullable
                this.columnDataType = typeof(Nullable<>).MakeGenericType(memberType);
            }
            else
            {
                this.columnDataType = memberType;
            }
        }

        public Type ColumnDataType
        {
            get { return this.columnDataType; }
        }

        protected override Expression CreateMemberAccessExpressionOverride()
        {
            // Closed on the possibly widened type, so the emitted expression's type is
            // columnDataType, not memberType.
            var dataRowViewFieldMethod = DataRowViewFieldMethod.MakeGenericMethod(this.columnDataType);
            var constantReplacement = Expression.Constant(this.MemberName);

            return Expression.Call(dataRowViewFieldMethod, this.ParameterExpression, constantReplacement);
        }
    }
}
