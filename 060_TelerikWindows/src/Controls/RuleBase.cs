/*
 * Base for conditional rules. The Condition expression can be set from markup text through
 * ExpressionTypeConverter and is wrapped in a new FuncCache<bool> on each change.
 * IsRuleSatisfiedForItem asks that cache for a predicate matching the item's runtime type and runs
 * it.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using Expression = System.Linq.Expressions.Expression;
using System.Windows;
using System.Windows.Markup;
using Telerik.Windows.Data;
using Telerik.Windows.Data.Expressions;

namespace Telerik.Windows.Controls
{
    public abstract class RuleBase : DependencyObject
    {
        #region Fields

        /// <summary>
        /// Null until Condition is first set; each later change replaces it.
        /// </summary>
        private FuncCache<bool> predicatesCache;

        #endregion Fields

        #region Properties

        #region Condition

        [TypeConverter(typeof(ExpressionTypeConverter))]
        public Expression Condition
        {
            get
            {
                return (Expression)GetValue(ConditionProperty);
            }
            set
            {
                SetValue(ConditionProperty, value);
            }
        }

        /// <summary>
        /// No default value is given, so the callback first runs when Condition is assigned.
        /// </summary>
        public static readonly DependencyProperty ConditionProperty =
            DependencyProperty.Register("Condition", typeof(Expression), typeof(RuleBase), new PropertyMetadata(new PropertyChangedCallback(OnConditionChanged)));

        private static void OnConditionChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            RuleBase rule = (RuleBase)sender;
            rule.OnConditionChanged();
        }

        private void OnConditionChanged()
        {
            this.predicatesCache = new FuncCache<bool>(this.Condition);
        }

        #endregion

        #endregion Properties

        #region Ctor

        protected RuleBase()
        {
        }

        #endregion Ctor

        #region Methods

        internal bool IsRuleSatisfiedForItem(object item)
        {
            // Returns false for a null item, a rule with no Condition yet, or no predicate for the
            // item's type; a rule without a Condition therefore never matches.
            if (item != null && this.predicatesCache != null)
            {
                Type itemType = item.GetType();

                Func<object, bool> func = this.predicatesCache.GetFunc(itemType);
                if (func != null)
                {
                    return func(item);
                }
            }
            return false;
        }

        #endregion Methods
    }
}
