using System;
using ArtOfTest.WebAii.Silverlight;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Wrapper of a WPF context menu.
    /// </summary>
    public class ContextMenu : MenuBase
    {
        public ContextMenu()
            : base()
        {
        }

        public static AutomationProperty IsOpenProperty = new AutomationProperty("IsOpen", typeof(bool));

        /// <summary>
        /// Reports or sets whether the menu is shown.
        /// </summary>
        public bool IsOpen
        {
            get { return (bool)GetProperty(IsOpenProperty); }
            set { SetProperty(IsOpenProperty, value); }
        }

        public override string GetRealType()
        {
            return "System.Windows.Controls.ContextMenu, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
    }
}
