/*
 * Wraps a panel element for automation, exposing its Background brush and IsItemsHost flag through
 * AutomationProperty descriptors; Canvas derives from this class.
 */
using System;
using ArtOfTest.WebAii.Silverlight;
namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    public class Panel : WpfTestElement
    {
        public Panel()
        {
        }

        #region [ Properties ]


        public Brush Background
        {
            // Cast to the Brush wrapper type, so a null fetched value gives a null brush rather
            // than an exception.
            get { return (Brush)GetProperty(BackgroundProperty); }
            set { SetProperty(BackgroundProperty, value); }
        }

        public bool IsItemsHost
        {
            // IsItemsHost is unboxed as bool, so a null value would throw.
            get { return (bool)GetProperty(IsItemsHostProperty); }
            set { SetProperty(IsItemsHostProperty, value); }
        }

        #endregion

        public static AutomationProperty BackgroundProperty = new AutomationProperty("Background", typeof(Brush));
        public static AutomationProperty IsItemsHostProperty = new AutomationProperty("IsItemsHost", typeof(bool));
        public override string GetRealType()
        {
            // Returns the assembly-qualified name of the general WPF Panel type, which Canvas
            // overrides with its own.
            return "System.Windows.Controls.Panel, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
    }
}
