/*
 * Template selector that returns the Template of a rule in Rules whose Condition holds for the
 * item. When no rule matches, it falls back to the base selector's choice.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Telerik.Windows.Controls
{
    [ContentProperty("Rules")]
    public class ConditionalDataTemplateSelector : DataTemplateSelector
    {
        public RuleCollection<DataTemplateRule> Rules { get; private set; }

        public ConditionalDataTemplateSelector()
        {
            Rules = new RuleCollection<DataTemplateRule>();
        }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // A null item satisfies no rule, and neither does a rule without a Condition, so both
            // reach the fallback.
            var rule = Rules.AsParallel().FirstOrDefault(ruleItem => ruleItem.IsRuleSatisfiedForItem(item));
            if (rule != null)
            {
                return rule.Template;
            }
            return base.SelectTemplate(item, container);
        }
    }
}
