using Telerik.WebAii.Controls.Xaml.Wpf;
using System;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using System.Collections.Generic;
using Orientation = ArtOfTest.WebAii.Silverlight.UI.Orientation;
using Visibility = ArtOfTest.WebAii.Silverlight.UI.Visibility;
namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// WPF RadColorPaletteView control.
    /// </summary>
	[ArtOfTest.WebAii.Core.SupportedElement("RadColorPaletteView", "PresentationFramework")]
    public class RadColorPaletteView : Selector, IRadColorPaletteView
    {
        /// <summary>
        /// Column count and orientation are read from the control's automation properties, not from
        /// the layout.
        /// </summary>
        private static AutomationProperty columnCountProperty = new AutomationProperty("PaletteColumnsCount", typeof(int));

        private static AutomationProperty orientationProperty = new AutomationProperty("PaletteOrientation", typeof(ArtOfTest.WebAii.Controls.Xaml.Wpf.Orientation));

        private IList<IRadColorPaletteViewItem> itemElements;

        /// <summary>
        /// Gets the column count property.
        /// </summary>
        public int ColumnCount
        {
            get
            {
                return (int)this.GetProperty(columnCountProperty);
            }
        }

        /// <summary>
        /// Gets the orientation property.
        /// </summary>
        public Orientation Orientation
        {
            get
            {
                return (Orientation)this.GetProperty(orientationProperty);
            }
        }

        /// <summary>
        /// Gets the item element.
        /// </summary>
        public IList<IRadColorPaletteViewItem> ItemElements
        {
            get
            {
                if (itemElements == null)
                {
                    // Every child of the uniform grid is wrapped with no tag filter, unlike the
                    // outlook bar and panel bar lists.
                    itemElements = new List<IRadColorPaletteViewItem>();
                    FrameworkElement panel = this.UniformGrid;
                    // With no uniform grid found, the cached list stays empty until
                    // AssignReference resets it.
                    if (panel != null)
                    {
                        foreach (FrameworkElement item in panel.Children)
                        {
                            itemElements.Add(item.CastAs<IRadColorPaletteViewItem>());
                        }
                    }
                }

                return itemElements;
            }
        }

        /// <summary>
        /// Gets the a RadUniformGridElement.
        /// </summary>
        private RadUniformGrid UniformGrid
        {
            get
            {
                return this.Find.ByType<RadUniformGrid>();
            }
        }

        /// <summary>
        /// Selects the item with the specified index.
        /// </summary>
        /// <param name="itemIndex">Index of the item.</param>
        public void SelectItem(int itemIndex)
        {
            // Selection is a real user click on the item, so it goes through the control's own
            // input handling.
            this.ItemElements[itemIndex].User.Click();
        }

        /// <summary>
        /// Assigns reference to the automation object.
        /// </summary>
        /// <param name="reference">Automation reference.</param>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

            // Dropping the cache makes the item list follow the newly assigned element.
            itemElements = null;
        }
    }

    /// <summary>
    /// WPF RadColorPaletteViewItem control.
    /// </summary>
	[ArtOfTest.WebAii.Core.SupportedElement("RadColorPaletteViewItem", "PresentationFramework")]
    public class RadColorPaletteViewItem : ListBoxItem, IRadColorPaletteViewItem
    {
        private static AutomationProperty isFocusedProperty = new AutomationProperty("IsFocused", typeof(bool));

        /// <summary>
        /// Gets the color.
        /// </summary>
        public Color Color
        {
            get
            {
                return (this.Find.ByType<Rectangle>().Fill as SolidColorBrush).Color;
            }
        }

        /// <summary>
        /// Gets the color value.
        /// </summary>
        public string ColorValue
        {
            get
            {
                Color color = this.Color;
                // A null colour gives a null value instead of an exception.
                if (color == null)
				{
					return null;
				}

                // Channels are joined as "R:G:B" with alpha left out; for example R 255, G 128, B
                // 0 gives "255:128:0".
                return color.R.ToString() + ":" + color.G.ToString() + ":" + color.B.ToString();
            }
        }

        /// <summary>
        /// Gets a value indicating if the item is focused.
        /// </summary>
        public bool IsFocused
        {
            get
            {
                return (bool)this.GetProperty(isFocusedProperty);
            }
        }
    }

    /// <summary>
    /// WPF RadColorSelector control.
    /// </summary>
	[ArtOfTest.WebAii.Core.SupportedElement("RadColorSelector", "PresentationFramework")]
    public class RadColorSelector : ContentControl, IRadColorSelector
    {
        private static AutomationProperty colorVisibilityProperty = new AutomationProperty("NoColorVisibility", typeof(Visibility));

        private IList<RadColorPaletteView> palettes;

        /// <summary>
        /// Gets vivibility property.
        /// </summary>
        public Visibility NoColorVisibility
        {
            get
            {
                return (Visibility)this.GetProperty(colorVisibilityProperty);
            }
        }

        /// <summary>
        /// Gets the header color object.
        /// </summary>
        public ArtOfTest.WebAii.Silverlight.UI.Color HeaderColor
        {
            get
            {
                // This reads the header through the Silverlight UI types, unlike the palette
                // items, which use the WPF Color and brush types.
                return (this.HeaderButton.Find.ByType<ArtOfTest.WebAii.Silverlight.UI.Rectangle>().Fill as ArtOfTest.WebAii.Silverlight.UI.SolidColorBrush).Color;
            }
        }

        /// <summary>
        /// Gets the color value.
        /// </summary>
        public string HeaderColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.HeaderColor);
            }
        }

        /// <summary>
        /// Gets the header text.
        /// </summary>
        public string HeaderText
        {
            get
            {
                Button header = this.HeaderButton;
                // A missing header button yields an empty string rather than null.
                if (header == null)
                    return string.Empty;

                return header.Text;
            }
        }

        /// <summary>
        /// Gets the palettes UI elements.
        /// </summary>
        public IList<RadColorPaletteView> Palettes
        {
            get
            {
                if (palettes == null)
                {
                    // All palette views under the selector, in find order, so SelectItem's palette
                    // index depends on that order.
                    palettes = this.Find.AllByType<RadColorPaletteView>();
                }

                return palettes;
            }
        }

        /// <summary>
        /// Gets the header palette visibility.
        /// </summary>
        public Visibility HeaderPaletteVisibility
        {
            get
            {
                // Computed visibility reflects the element as rendered, including effects from
                // ancestors.
                return this.HeaderPalette.ComputedVisibility;
            }
        }
        
        /// <summary>
        /// Gets the standard palette visibility.
        /// </summary>
        public Visibility StandardPaletteVisibility
        {
            get
            {
                return this.StandardPalette.ComputedVisibility;
            }
        }

        /// <summary>
        /// Gets the header palette header text.
        /// </summary>
        public string MainPaletteHeaderText
        {
            get
            {
                return this.Find.ByName<TextBlock>("mainPaletteHeader").Text;
            }
        }

        /// <summary>
        /// Gets the standard palette header text.
        /// </summary>
        public string StandardPaletteHeaderText
        {
            get
            {
                return this.Find.ByName<TextBlock>("standardPaletteHeader").Text;
            }
        }

        /// <summary>
        /// Gets the header button UI element.
        /// </summary>
        private Button HeaderButton
        {
            get
            {
                return this.Find.ByName<Button>("PaletteHeader");
            }
        }

        /// <summary>
        /// Gets the header palette UI element.
        /// </summary>
        private RadColorPaletteView HeaderPalette
        {
            get
            {
                return this.Find.ByName<RadColorPaletteView>("HeaderPalette");
            }
        }

        /// <summary>
        /// Gets the standard palette UI element.
        /// </summary>
        private RadColorPaletteView StandardPalette
        {
            get
            {
                // The element name is spelled "StandartPalette" in the template and must match
                // exactly.
                return this.Find.ByName<RadColorPaletteView>("StandartPalette");
            }
        }

        /// <summary>
        /// Assigns reference to the automation object.
        /// </summary>
        /// <param name="reference">Automation reference.</param>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

            // Reset so Palettes is searched again under the new reference.
            palettes = null;
        }

        /// <summary>
        /// Selects item by given palette index and item index.
        /// </summary>
        /// <param name="paletteIndex">The index of the palette.</param>
        /// <param name="itemIndex">The index of the color in given palette.</param>
        public void SelectItem(int paletteIndex, int itemIndex)
        {
            this.Palettes[paletteIndex].SelectItem(itemIndex);
        }
    }
}
