/*
 * A themable button that switches between "Home" and "Back" visual states and takes its theme from
 * the nearest RadRadialMenu ancestor. The static constructor and OnInitialized point WPF and
 * StyleManager at this type's default style, and OnApplyTemplate then copies the theme from the
 * menu found through ParentRadialMenu. TransformToBackButton and TransformToNormal set
 * DisplayBackContent and the visual state together, so the flag matches the shown state when these
 * methods are used.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
namespace Telerik.Windows.Controls.RadialMenu
{
    public class RadialMenuButton : Button, IThemable
    {
        /// <summary>
        /// Registered with a null default, so no back template is set until one is assigned.
        /// </summary>
        public static readonly DependencyProperty BackContentTemplateProperty =
            DependencyProperty.Register("BackContentTemplate", typeof(DataTemplate), typeof(RadialMenuButton), new PropertyMetadata(null));

        private bool displayBackContent;
        private RadRadialMenu parentRadialMenu;

        static RadialMenuButton()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(RadialMenuButton), new FrameworkPropertyMetadata(typeof(RadialMenuButton)));
        }

        public RadialMenuButton()
        {
            // Draws the button above sibling elements that have a lower Z index in the same panel.
            Panel.SetZIndex(this, 101);
        }

        public DataTemplate BackContentTemplate
        {
            get
            {
                return (DataTemplate)this.GetValue(RadialMenuButton.BackContentTemplateProperty);
            }
            set
            {
                this.SetValue(RadialMenuButton.BackContentTemplateProperty, value);
            }
        }

        internal bool DisplayBackContent
        {
            get
            {
                return this.displayBackContent;
            }
            set
            {
                this.displayBackContent = value;
            }
        }

        internal RadRadialMenu ParentRadialMenu
        {
            get
            {
                // A found menu is cached, but while none is found every access runs the ancestor
                // search again.
                if (this.parentRadialMenu == null)
                {
                    this.parentRadialMenu = this.ParentOfType<RadRadialMenu>();
                }

                return this.parentRadialMenu;
            }
        }

        public void ResetTheme()
        {
            StyleManager.SetDefaultStyleKey(this, typeof(RadialMenuButton));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Runs after the template exists, so the theme is taken from the parent menu at that
            // point.
            StyleManager.SetThemeFromParent(this, this.ParentRadialMenu);
        }

        internal void TransformToBackButton()
        {
            this.DisplayBackContent = true;
            // Passing true plays the state's transitions instead of jumping straight to the state.
            VisualStateManager.GoToState(this, "Back", true);
        }

        internal void TransformToNormal()
        {
            this.DisplayBackContent = false;
            VisualStateManager.GoToState(this, "Home", true);
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            StyleManager.SetDefaultStyleKey(this, typeof(RadialMenuButton));
        }
    }
}
