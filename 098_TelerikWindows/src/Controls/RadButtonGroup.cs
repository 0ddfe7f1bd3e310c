/*
 * Displays buttons as one group. Each item is wrapped in a RadButtonGroupItem unless it already is
 * one. When items are added, replaced or reset, the ribbon button controls among them are changed
 * to small size with zero corner radius. Every control except a RadColorPicker also gets a zero
 * border. Remove and Move changes leave the remaining items as they are. Only the container for
 * the item at index 0 is marked as the first container.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using Telerik.Windows.Controls.RibbonView;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    [ThemableAttribute]
    [TelerikToolboxCategory("Navigation")]
    public class RadButtonGroup : ItemsControl, IThemable
    {
        static RadButtonGroup()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(RadButtonGroup), new FrameworkPropertyMetadata(typeof(RadButtonGroup)));
        }

        public RadButtonGroup()
        {
            TelerikLicense.Verify(this);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }

        public void ResetTheme()
        {
            StyleManager.SetDefaultStyleKey(this, typeof(RadButtonGroup));
        }

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);

            if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
            {
                // Only the newly added or replacing items are restyled here. Items already in the
                // group were handled when they arrived.
                SetButtonSizeToItems(e.NewItems);
            }
            else if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // A reset can replace the whole collection, so every current item is restyled.
                SetButtonSizeToItems(this.Items);
            }
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);

            StyleManager.SetThemeFromParent(element, this);

            // IndexOf returns the first match, so if the first item appears twice, both of its
            // containers are marked as first. Containers are marked only when they are prepared,
            // never cleared.
            int itemIndex = this.Items.IndexOf(item);
            if (itemIndex == 0)
            {
                // A container of another type is left unmarked.
                RadButtonGroupItem button = element as RadButtonGroupItem;
                if (button != null)
                {
                    button.SetIsFirstContainer(true);
                }
            }
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new RadButtonGroupItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is RadButtonGroupItem;
        }

        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
            StyleManager.SetDefaultStyleKey(this, typeof(RadButtonGroup));
        }

        /// <summary>
        /// Only items that are Controls are touched; data objects pass through unchanged. The type
        /// tests run in order, and the first match wins.
        /// </summary>
        private static void SetButtonSizeToItems(IEnumerable items)
        {
            // A single zero CornerRadius value is applied to every matched button.
            CornerRadius radius = new CornerRadius(0);
            foreach (var button in items.OfType<Control>())
            {
                if (!(button is RadColorPicker))
                {
                    // RadColorPicker keeps its border but still falls through to the type checks
                    // below.
                    button.BorderThickness = new Thickness(0);
                }

                if (button is RadRibbonButton)
                {
                    button.SetValue(RadRibbonButton.SizeProperty, ButtonSize.Small);
                    button.SetValue(RadButton.CornerRadiusProperty, radius);
                }
                else if (button is RadRibbonDropDownButton)
                {
                    button.SetValue(RadRibbonDropDownButton.SizeProperty, ButtonSize.Small);
                    button.SetValue(RadButton.CornerRadiusProperty, radius);
                }
                else if (button is RadRibbonToggleButton)
                {
                    button.SetValue(RadRibbonToggleButton.SizeProperty, ButtonSize.Small);
                    button.SetValue(RadToggleButton.CornerRadiusProperty, radius);
                }
                else if (button is RadRibbonSplitButton)
                {
                    button.SetValue(RadRibbonSplitButton.SizeProperty, ButtonSize.Small);
                    button.SetValue(RadSplitButton.CornerRadiusProperty, radius);
                }
                else if (button is RadRibbonRadioButton)
                {
                    button.SetValue(RadRibbonRadioButton.SizeProperty, ButtonSize.Small);
                    button.SetValue(RadRadioButton.CornerRadiusProperty, radius);
                }
            }
        }
    }
}
