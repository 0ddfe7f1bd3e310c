/*
 * Declares a property definition that holds three plain dependency properties: an items source, a
 * selected-value path and a display-member path. They have no change callbacks, and no code in the
 * class reads them, so they only carry settings for whatever editor consumes the definition.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Telerik.Windows.Controls.Data.PropertyGrid
{
    /// <summary>
    /// Represents an editor for value that is bound to Lookup collection
    /// </summary>
    public class LookupPropertyDefinition : PropertyDefinition
    {
        /// <summary>
        /// ItemsSource defaults to null. The two path properties register with empty metadata, so
        /// they take the string type's default, which is also null.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(nameof(ItemsSource), typeof(IEnumerable), typeof(LookupPropertyDefinition), new PropertyMetadata(null));

        public static readonly DependencyProperty SelectedValuePathProperty = DependencyProperty.Register(nameof(SelectedValuePath), typeof(string), typeof(LookupPropertyDefinition), new PropertyMetadata());

        public static readonly DependencyProperty DisplayMemberPathProperty = DependencyProperty.Register(nameof(DisplayMemberPath), typeof(string), typeof(LookupPropertyDefinition), new PropertyMetadata());

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)this.GetValue(ItemsSourceProperty); }
            set { this.SetValue(ItemsSourceProperty, value); }
        }

        public string SelectedValuePath
        {
            get { return (string)this.GetValue(SelectedValuePathProperty); }
            set { this.SetValue(SelectedValuePathProperty, value); }
        }

        public string DisplayMemberPath
        {
            get { return (string)this.GetValue(DisplayMemberPathProperty); }
            set { this.SetValue(DisplayMemberPathProperty, value); }
        }

        public LookupPropertyDefinition()
        {
        }
    }
}
