using System;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls.Data.PropertyGrid
{
    /// <summary>
    /// Represents the Indent Cell of the <see cref="RadPropertyGrid"/>.
    /// </summary>
    public class PropertyGridIndentCell : ContentControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyGridIndentCell"/> class.
        /// </summary>
        public PropertyGridIndentCell()
        {
            // Indent cells are only spacing, so they are kept out of the tab order.
            this.IsTabStop = false;
        }

        static PropertyGridIndentCell()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PropertyGridIndentCell), new FrameworkPropertyMetadata(typeof(PropertyGridIndentCell)));
        }

        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
            // Registers the default style key with StyleManager as well, alongside the metadata
            // override in the static constructor.
            StyleManager.SetDefaultStyleKey(this, typeof(PropertyGridIndentCell));
        }
    }
}
