/*
 * Rule that pairs a Condition from RuleBase with the Style that ConditionalStyleSelector returns
 * when the condition holds.
 */
using System.Windows;
using System.Windows.Markup;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Markup content inside the rule element becomes its Style, which defaults to null.
    /// </summary>
    [ContentProperty("Style")]
    public class StyleRule : RuleBase
    {
        #region Properties

        #region Style
        
        public Style Style
        {
            get
            {
                return (Style)GetValue(StyleProperty);
            }
            set
            {
                SetValue(StyleProperty, value);
            }
        }

        public static readonly DependencyProperty StyleProperty =
            DependencyProperty.Register("Style", typeof(Style), typeof(StyleRule), new PropertyMetadata(null));

        #endregion

        #endregion Properties
    }
}
