/*
 * Wraps one item of the combo box drop down: its text comes from the first content presenter found
 * by depth-first search, and its state comes from automation properties or its highlight visuals.
 * Select only clicks the item, so RadComboBox makes it clickable first.
 */
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Win32;
using Silverlight = ArtOfTest.WebAii.Silverlight;
using System.Linq;

namespace Telerik.WebAii.Controls.Xaml
{
    public partial class RadComboBoxItem : Silverlight.UI.ListBoxItem, IRadComboBoxItem
    {
        #region Automation Properties

        private static Silverlight.AutomationProperty isFocusedProperty = new Silverlight.AutomationProperty("IsFocused", typeof(bool));

        private static Silverlight.AutomationProperty isHighlightedProperty = new Silverlight.AutomationProperty("IsHighlighted", typeof(bool));

        #endregion

        #region Constructor

        public RadComboBoxItem() : base() { }

        #endregion

        #region Properties

        public bool IsFocused
        {
            get
            {
                return (bool)GetProperty(isFocusedProperty);
            }
        }

        public Silverlight.FrameworkElement HighlightVisual
        {
            get
            {
                // Searches by automation id and returns the first match, or null.
                return this.Find.AllByAutomationId("HighlightVisual").FirstOrDefault();
            }
        }

        public Silverlight.UI.Border BorderVisual
        {
            get
            {
                // Searches by name and returns the first Border match, or null.
                return this.Find.AllByName<Silverlight.UI.Border>("BorderVisual").FirstOrDefault();
            }
        }

        /// <summary>
        /// Uses the current default colors to indicate whether this item is highlighted.
        /// </summary>
        public bool IsHighlighted
        {
            get
            {
                // First we check the HighlightVisual
                if (this.HighlightVisual != null)
                {
                    // When a HighlightVisual exists, its computed visibility alone decides; the
                    // IsHighlighted property is not read.
                    if (HighlightVisual.ComputedVisibility != Silverlight.UI.Visibility.Visible)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                else if (this.BorderVisual != null)
                {
                    // Without a HighlightVisual, a fully transparent border background means not
                    // highlighted; any other opacity defers to the control's IsHighlighted
                    // property.
                    if (BorderVisual.Background.Opacity == 0)
                    {
                        return false;
                    }
                    else
                    {
                        return (bool)GetProperty(isHighlightedProperty);
                    }

                }
                else
                {
                    // Thrown when neither visual is found.
                    throw new System.ArgumentException("BorderVisual not found!");
                }
            }
        }

        public override string Text
        {
            get
            {
                Silverlight.FrameworkElement contentPresenter = this.ContentPresenterElement;
                if (contentPresenter != null)
                {
                    // Returns the presenter's text block content, or an empty string when no
                    // presenter is found.
                    return contentPresenter.TextBlockContent;
                }
                return string.Empty;
            }
        }

        public int Index
        {
            get
            {
                return this.AbsoluteSiblingTagIndex;
            }
        }

        public Silverlight.UI.ContentPresenter ContentPresenterElement
        {
            get
            {
                // The find strategy is switched to depth-first only for this lookup, then restored
                // so other searches on this item are unaffected.
                Silverlight.FindStrategy strategy = this.Find.Strategy;
                this.Find.Strategy = Silverlight.FindStrategy.VisualTreeDFS;
                Silverlight.UI.ContentPresenter result = this.Find.ByType<Silverlight.UI.ContentPresenter>();
                this.Find.Strategy = strategy;
                return result;
            }
        }

        #endregion

        #region Interface Implementations

        public void Select()
        {
            this.User.Click();
        }

        #endregion
    }
}
