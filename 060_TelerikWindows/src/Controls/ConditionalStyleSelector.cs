/*
 * Style selector that returns the Style of a rule whose Condition holds for the item, or the base
 * selector's style when no rule matches. Rules are declared as the element's markup content.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Telerik.Windows.Controls
{
    [ContentProperty("Rules")]
    public class ConditionalStyleSelector : StyleSelector
    {
        public RuleCollection<StyleRule> Rules { get; private set; }

        public ConditionalStyleSelector()
        {
            Rules = new RuleCollection<StyleRule>();
        }

        public override Style SelectStyle(object item, DependencyObject container)
        {            
            // Rules are tested through a PLINQ query; a null item never satisfies any rule.
            var rule = Rules.AsParallel().FirstOrDefault(ruleItem => ruleItem.IsRuleSatisfiedForItem(item));
            if (rule != null)
            {
                return rule.Style;
            }
            return base.SelectStyle(item, container);
        }

        #region Helper classes
        
        /// <summary>
        /// Registers a Rules dependency property of the same collection type on a separate helper
        /// object; the selector's own Rules is a plain property.
        /// </summary>
        internal class DependencyObjectHelper : DependencyObject
        {
            public static readonly DependencyProperty RulesProperty =
                DependencyProperty.Register("Rules", typeof(RuleCollection<StyleRule>), typeof(DependencyObjectHelper), new PropertyMetadata(null));
        }
        
        #endregion Helper classes
    }
}
