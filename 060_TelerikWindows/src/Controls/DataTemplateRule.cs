/*
 * Rule that pairs a Condition inherited from RuleBase with the DataTemplate that
 * ConditionalDataTemplateSelector returns when the condition holds.
 */
using System.Windows;
using System.Windows.Markup;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Markup content placed inside the rule element becomes its Template.
    /// </summary>
    [ContentProperty("Template")]
    public class DataTemplateRule : RuleBase
    {
        #region Properties

        #region Template

        public DataTemplate Template
        {
            get
            {
                return (DataTemplate)GetValue(TemplateProperty);
            }
            set
            {
                SetValue(TemplateProperty, value);
            }
        }

        /// <summary>
        /// Defaults to null, and a matching rule returns that null as its template.
        /// </summary>
        public static readonly DependencyProperty TemplateProperty =
            DependencyProperty.Register("Template", typeof(DataTemplate), typeof(DataTemplateRule), new PropertyMetadata(null));

        #endregion

        #endregion Properties
    }
}
