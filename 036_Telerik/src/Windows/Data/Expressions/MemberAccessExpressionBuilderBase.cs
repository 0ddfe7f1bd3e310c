/*
 * Template for building member-access expressions and lambdas over a single item parameter.
 * Subclasses supply the access through CreateMemberAccessExpressionOverride, while the base
 * handles the empty-name case and wraps the result in a lambda.
 */
using System;
using System.Linq.Expressions;
using Telerik.Windows.Data;

namespace Telerik.Windows.Data.Expressions
{
    internal abstract class MemberAccessExpressionBuilderBase : ExpressionBuilderBase
    {
        private readonly string memberName;
        
        protected MemberAccessExpressionBuilderBase(Type itemType, string memberName)
            : base(itemType)
        {
            this.memberName = memberName;
        }

        public string MemberName
        {
            get { return this.memberName; }
        }

        public Expression CreateMemberAccessExpression()
        {
            // A null or empty name yields the parameter itself, so the lambda becomes item =>
            // item.
            if (string.IsNullOrEmpty(this.MemberName))
            {
                return this.ParameterExpression;
            }
            
            return this.CreateMemberAccessExpressionOverride();
        }

        protected abstract Expression CreateMemberAccessExpressionOverride();

        internal virtual LambdaExpression CreateLambdaExpression()
        {
            var expression = this.CreateMemberAccessExpression();
            // Reuses the cached parameter, so it is the same object the body refers to.
            return Expression.Lambda(expression, this.ParameterExpression);
        }
    }
}
