using System;
using ArtOfTest.WebAii.Silverlight;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Base wrapper of the items controls that let the user select an item.
    /// </summary>
    public class Selector : ItemsControl, ISelector
    {
        public Selector()
            : base()
        {
        }

        public static AutomationProperty SelectedIndexProperty = new AutomationProperty("SelectedIndex", typeof(int));

        /// <summary>
        /// Index of the selected item; -1 when nothing is selected.
        /// </summary>
        public int SelectedIndex
        {
            get { return (int)GetProperty(SelectedIndexProperty); }
            set { SetProperty(SelectedIndexProperty, value); }
        }

        public override string GetRealType()
        {
            return "System.Windows.Controls.Primitives.Selector, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
    }
}
