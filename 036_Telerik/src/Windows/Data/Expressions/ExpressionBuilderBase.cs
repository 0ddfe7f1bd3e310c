/*
 * Holds the item type, a per-builder options object, and the one parameter expression shared by
 * every member access and lambda a builder produces.
 */
using System;
using System.Linq.Expressions;

namespace Telerik.Windows.Data.Expressions
{
    internal abstract class ExpressionBuilderBase
    {
        private readonly ExpressionBuilderOptions options;
        private readonly Type itemType;
        private ParameterExpression parameterExpression;

        protected ExpressionBuilderBase(Type itemType)
        {
            this.itemType = itemType;
            this.options = new ExpressionBuilderOptions();
        }

        public ExpressionBuilderOptions Options
        {
            get { return this.options; }
        }

        protected internal Type ItemType
        {
            get { return this.itemType; }
        }

        /// <summary>
        /// Cached after first creation, so repeated reads return the same instance; a lambda's body
        /// and parameter list match only when both use this one object.
        /// </summary>
        protected internal ParameterExpression ParameterExpression
        {
            get
            {
                if (this.parameterExpression == null)
                {
                    // Lazy creation allows for inherited sub-classes to change the type of parameter
                    // so that the member access members may assume the proper values.
                    this.parameterExpression = Expression.Parameter(this.ItemType, "item");
                }

                return this.parameterExpression;
            }
            // Set this before building any expression, since bodies already built keep the old
            // parameter.
            set
            {
                this.parameterExpression = value;
            }
        }
    }
}
