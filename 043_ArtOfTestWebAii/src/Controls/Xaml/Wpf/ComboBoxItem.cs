/*
 * Wraps one combo box item for automation, exposing its text, its enclosing ComboBox found through
 * Parent, and an IsHighlighted flag read and written through its AutomationProperty.
 */
using System;
using ArtOfTest.WebAii.Silverlight;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    public class ComboBoxItem : ListBoxItem, IComboBoxItem
    {
        public string ItemText
        {
            get
            {
                return this.Text;
            }
        }
        public IComboBox ParentComboBox
        {
            // Searches upward on each read and returns the ComboBox wrapper typed as IComboBox.
            get { return this.Parent<ComboBox>(); }
        }
        #region [ Properties ]


        public bool IsHighlighted
        {
            get { return (bool)GetProperty(IsHighlightedProperty); }
            set { SetProperty(IsHighlightedProperty, value); }
        }

        #endregion

        public static AutomationProperty IsHighlightedProperty = new AutomationProperty("IsHighlighted", typeof(bool));
        public override string GetRealType()
        {
            return "System.Windows.Controls.ComboBoxItem, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
    }
}
