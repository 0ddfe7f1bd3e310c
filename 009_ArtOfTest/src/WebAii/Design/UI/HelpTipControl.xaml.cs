/*
 * A user control showing help text and a help tip. HelpText and HelpTextAlignment read and write
 * child elements directly, while HelpTip is a dependency property whose change callback copies
 * each new value into the tool tip's text.
 */
using System.Windows;
using System.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI
{
    public partial class HelpTipControl : UserControl
    {
        /// <summary>
        /// WPF runs the callback only when the value changes, so the default string never reaches
        /// the tool tip unless it is set.
        /// </summary>
        public static DependencyProperty HelpTipProperty = DependencyProperty.Register(
            "HelpTip",
            typeof(string),
            typeof(HelpTipControl),
            new PropertyMetadata("Help Tip Goes Here", OnHelpTipChanged));

        public HelpTipControl()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// A plain wrapper rather than a dependency property, so it cannot be a binding target.
        /// </summary>
        public HorizontalAlignment HelpTextAlignment
        {
            set
            {
                _helpTextBlock.HorizontalAlignment = value;
            }
            get
            {
                return _helpTextBlock.HorizontalAlignment;
            }
        }
        
        public string HelpText
        {
            set
            {
                _helpText.Text = value;
            }
            get
            {
                return _helpText.Text;
            }
        }

        public string HelpTip
        {
            set
            {
                SetValue(HelpTipProperty, value);
            }
            get
            {
                return (string)GetValue(HelpTipProperty);
            }
        }

        private static void OnHelpTipChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The callback is static, so the changed instance arrives as d and is cast back to
            // reach its tool tip.
            HelpTipControl ctl = (HelpTipControl)d;
            ctl._toolTip.Text = e.NewValue.ToString();
        }
    }
}
