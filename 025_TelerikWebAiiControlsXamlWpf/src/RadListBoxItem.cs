/*
 * Reads a list box item's state from named parts of its template and drives selection with mouse
 * clicks. IsSelected, IsMouseOver and IsFocused each look up a Border by name through
 * XamlControlHelper and judge the state by its Opacity, throwing ArgumentException when that
 * border is absent. Text comes from the item's contentPresenter part. Select, ShiftSelect and
 * CtrlSelect click the item's center with no key, Shift or Control held.
 */
using System;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.Xaml;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class RadListBoxItem : Control, IRadListBoxItem
    {
        public RadListBoxItem()
            : base()
        {
        }

        public bool IsSelected
        {
            get
            {
                // Selected only when Opacity is exactly 1.0; any other value, such as 0.5, reads
                // as not selected.
                Border selectedVisual = XamlControlHelper.FindElementByName(this, "SelectedVisual").CastAs<Border>();

                if (selectedVisual != null)
                {
                    if (selectedVisual.Opacity == 1.0)
                    {
                        return true;
                    }
                }
                else
                {
                    throw new ArgumentException("Can't find SelectedVisual Border of RadListBoxItem");
                }

                return false;
            }
        }

        public bool IsMouseOver
        {
            get
            {
                // Same rule as IsSelected applied to MouseOverVisual: Opacity 1.0 means hovered
                // and anything else means not.
                Border mouseOverVisual = XamlControlHelper.FindElementByName(this, "MouseOverVisual").CastAs<Border>();

                if (mouseOverVisual != null)
                {
                    if (mouseOverVisual.Opacity == 1.0)
                    {
                        return true;
                    }
                }
                else
                {
                    throw new ArgumentException("Can't find MouseOverVisual Border of RadListBoxItem");
                }

                return false;
            }
        }

        public override string Text
        {
            get
            {
                // Falls back to an empty string when no contentPresenter part is found; otherwise
                // returns that presenter's TextBlockContent.
                FrameworkElement contentContainer = ContentPresenterElement;
                if (contentContainer == null)
                    return string.Empty;

                return contentContainer.TextBlockContent;
            }
        }

        public bool IsFocused
        {
            get
            {
                Border focusVisual = XamlControlHelper.FindElementByName(this, "FocusVisual").CastAs<Border>();

                if (focusVisual != null)
                {
                    // This check runs the other way round: only Opacity 0 reads as unfocused, so a
                    // partial value like 0.3 counts as focused.
                    if (focusVisual.Opacity == 0)
                    {
                        return false;
                    }
                }
                else
                {
                    throw new ArgumentException("Can't find FocusVisual Border of RadListBoxItem");
                }

                return true;
            }
        }

        public int Index
        {
            // Delegates to the base AbsoluteSiblingTagIndex, the item's position among its sibling
            // elements.
            get { return base.AbsoluteSiblingTagIndex; }
        }

        public ContentPresenter ContentPresenterElement
        {
            get
            {
                return XamlControlHelper.FindElementByName(this, "contentPresenter").CastAs<ContentPresenter>();
            }
        }

        public void Select()
        {
            User.Click();
        }

        public void ShiftSelect()
        {
            // Clicks at zero offset from the absolute center, in percentage units, while holding
            // Shift; CtrlSelect differs only in holding Control.
            User.Click(MouseClickType.LeftClick, 0, 0, ArtOfTest.Common.OffsetReference.AbsoluteCenter, ArtOfTest.Common.ActionPointUnitType.Percentage, System.Windows.Forms.Keys.Shift);
        }

        public void CtrlSelect()
        {
            User.Click(MouseClickType.LeftClick, 0, 0, ArtOfTest.Common.OffsetReference.AbsoluteCenter, ArtOfTest.Common.ActionPointUnitType.Percentage, System.Windows.Forms.Keys.Control);
        }
    }
}
