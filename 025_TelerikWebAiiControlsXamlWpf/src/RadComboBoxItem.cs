/*
 * Automates one combo box item: it reports focus, highlight, text and index, and selects itself
 * with a user click. Highlight is read from a HighlightVisual element when the template has one.
 * Otherwise it comes from BorderVisual's background opacity together with the IsHighlighted
 * property, and with neither present the check throws. Text is read from the item's
 * ContentPresenter, which is looked up with live traversal and the previous find strategy restored
 * afterwards.
 */
using System;
using System.Linq;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;
using Visibility = ArtOfTest.WebAii.Silverlight.UI.Visibility;
using ContentPresenter = ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentPresenter;
using Border = ArtOfTest.WebAii.Controls.Xaml.Wpf.Border;
using ListBoxItem = ArtOfTest.WebAii.Controls.Xaml.Wpf.ListBoxItem;
using TextBlock = ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock;
using FrameworkElement = ArtOfTest.WebAii.Silverlight.FrameworkElement;
using IListBoxItem = ArtOfTest.WebAii.Controls.Xaml.IListBoxItem;
using IFrameworkElement = ArtOfTest.WebAii.Controls.Xaml.IFrameworkElement;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class RadComboBoxItem : ListBoxItem , IRadComboBoxItem
    {
        private static AutomationProperty isFocusedProperty = new AutomationProperty("IsFocused", typeof(bool));

        public RadComboBoxItem() : base()
        {
        }

        public bool IsFocused
        {
            get
            {
                return (bool) this.GetProperty(isFocusedProperty);
            }
        }

        /// <summary>
        /// Consulted only on the BorderVisual path of IsHighlighted.
        /// </summary>
        private static AutomationProperty isHighlightedProperty = new AutomationProperty("IsHighlighted",
                                                                                           typeof (bool));

        public FrameworkElement HighlightVisual
        {
            get
            {
                return this.Find.AllByAutomationId("HighlightVisual").FirstOrDefault();
            }
        }

        public Border BorderVisual
        {
            get
            {
                return this.Find.AllByName<Border>("BorderVisual").FirstOrDefault();
            }
        }

        public bool IsHighlighted
        {
            get
            {
                // HighlightVisual is a property that runs a new find on each access, so this block
                // searches up to twice.
                if (HighlightVisual != null)
                {
                    // Visible computed visibility means highlighted; any other value means not.
                    if (HighlightVisual.ComputedVisibility != Visibility.Visible)
                    {
                        return false;
                    }
                    return true;
                }
                
                if (BorderVisual != null)
                {
                    // A fully transparent background means not highlighted, whatever the property
                    // says.
                    if (BorderVisual.Background.Opacity == 0)
                    {
                        return false;
                    }

                    return (bool) this.GetProperty(isHighlightedProperty);
                }

                // Neither a highlight visual nor a border visual was found, so the state cannot be
                // read.
                throw new ArgumentException("BorderVisual not found!");
            }
        }

        public override string Text
        {
            get
            {
                var textBlock = this.ContentPresenterElement;

                // With no content presenter the text is empty rather than null.
                if (textBlock == null)
                {
                    return string.Empty;
                }

                return textBlock.TextBlockContent;
            }
        }

        public int Index
        {
            get 
            {
                return this.AbsoluteSiblingTagIndex;
            }
        }

        public ContentPresenter ContentPresenterElement
        {
            get
            {
                FindStrategy prevtStrategy = this.Find.Strategy;
                
                // Live traversal finds the presenter in the current tree; the previous strategy is
                // restored right after, so other finds on this item are unaffected.
                this.Find.Strategy = FindStrategy.LiveTraversal;
                ContentPresenter retVal = this.Find.ByType<ContentPresenter>();
                this.Find.Strategy = prevtStrategy;

                return retVal;
            }
        }

        public void Select()
        {
            // A plain user click; the RadComboBox selection methods call EnsureClickable before
            // this.
            this.User.Click();
        }
    }
}
