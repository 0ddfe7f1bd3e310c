using System;
using ArtOfTest.WebAii.Silverlight;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Base wrapper of the WPF controls that show a list of items.
    /// </summary>
    public class ItemsControl : Control
    {
        public ItemsControl()
            : base()
        {
        }

        public static AutomationProperty HasItemsProperty = new AutomationProperty("HasItems", typeof(bool));

        /// <summary>
        /// Reports whether the control has any items.
        /// </summary>
        public bool HasItems
        {
            get { return (bool)GetProperty(HasItemsProperty); }
        }

        public override string GetRealType()
        {
            return "System.Windows.Controls.ItemsControl, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
    }
}
