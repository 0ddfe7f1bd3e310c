/*
 * A path button with a bindable IsPinned flag; the default style key is set to GridViewPinButton
 * in both the static constructor and OnInitialized, and touch input is turned off for it.
 */
using System.Windows;

namespace Telerik.Windows.Controls.GridView
{
    public class GridViewPinButton : RadPathButton
    {
        /// <summary>
        /// Defaults to false and has no change callback, so setting it only updates the value seen
        /// by bindings and templates.
        /// </summary>
        public static readonly DependencyProperty IsPinnedProperty =
            DependencyProperty.Register("IsPinned", typeof(bool), typeof(GridViewPinButton), new PropertyMetadata(false));

        static GridViewPinButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(GridViewPinButton), new FrameworkPropertyMetadata(typeof(GridViewPinButton)));
        }

        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
            Telerik.Windows.Input.Touch.TouchManager.SetTouchMode(this, Telerik.Windows.Input.Touch.TouchMode.Ignore);
            StyleManager.SetDefaultStyleKey(this, typeof(GridViewPinButton));
        }

        public bool IsPinned
        {
            get
            {
                return (bool)this.GetValue(IsPinnedProperty);
            }

            set
            {
                this.SetValue(IsPinnedProperty, value);
            }
        }

        /// <summary>
        /// A plain CLR property rather than a dependency property, so it cannot be bound or styled
        /// and raises no change notice.
        /// </summary>
        internal bool BelongsToColumn
        {
            get;
            set;
        }
    }
}
