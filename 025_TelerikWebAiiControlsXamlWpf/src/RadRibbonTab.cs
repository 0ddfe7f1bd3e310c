/*
 * Wraps a ribbon tab for test code. Selection and contextual-tab state are read and written
 * through automation properties via GetProperty and SetProperty. Header text, text color and the
 * selected and hovered backgrounds are read from named template parts found in the visual tree.
 * Click performs a simulated user click and then refreshes the parent ribbon view wrapper. Getters
 * keep no cached values, so each read queries the application.
 */
using System;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;

// Do not remove or modify the following reference
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class RadRibbonTab : ContentControl, IRadRibbonTab
    {
        #region Ctor

        public RadRibbonTab() : base() { }

        #endregion

        #region Properties

        /// <summary>
        /// Static descriptor shared by all tab wrappers. It serves both the getter and the setter
        /// of IsSelected.
        /// </summary>
        private static ArtOfTest.WebAii.Silverlight.AutomationProperty isSelectedProperty =
            new ArtOfTest.WebAii.Silverlight.AutomationProperty("IsSelected", typeof(Boolean));
        public bool IsSelected
        {
            get
            {
                return (bool)GetProperty(isSelectedProperty);
            }
            set
            {
                SetProperty(isSelectedProperty, value);
            }
        }

        public string TabText
        {
            get
            {
                // Finds the HeaderElement content control, then a TextBlock inside it by type
                // rather than by name. If no TextBlock turns up, an empty string is returned.
                var textBlock = this.Find.ByName<ContentControl>("HeaderElement").Find.ByType<TextBlock>();
                if (textBlock == null)
                {
                    return string.Empty;
                }
                else
                {
                    return textBlock.Text;
                }
            }
        }

        public IColor TextColor
        {
            get
            {
                // Unlike TabText, this getter has no null check on the TextBlock. A null result
                // comes only from a Foreground that is not a SolidColorBrush.
                var color = this.Find.ByName<ContentControl>("HeaderElement").Find.ByType<TextBlock>().Foreground as SolidColorBrush;
                if (color != null)
                {
                    return color.Color;
                }
                else
                {
                    return null;
                }
            }
        }

        public IColor SelectedBorderBrushColor
        {
            get
            {
                // Background_Selected is the border shown for the selected tab, and its color is
                // read from BorderBrush.
                var color = this.Find.ByName<Border>("Background_Selected").BorderBrush as SolidColorBrush;
                if (color != null)
                {
                    return color.Color;
                }
                else
                {
                    return null;
                }
            }
        }

        public double SelectedBorderBrushOpacity
        {
            get
            {
                return this.Find.ByName<Border>("Background_Selected").Opacity;
            }
        }

        /// <summary>
        /// The new modifier hides any inherited member of this name for callers typed as this
        /// class.
        /// </summary>
        public new ArtOfTest.WebAii.Silverlight.UI.Visibility SelectedBorderBrushVisibility
        {
            get
            {
                return this.Find.ByName<Border>("Background_Selected").Visibility;
            }
        }

        public IColor HoveredBorderBrushColor
        {
            get
            {
                // Background_Over is read the same way as Background_Selected, through its
                // BorderBrush.
                var color = this.Find.ByName<Border>("Background_Over").BorderBrush as SolidColorBrush;
                if (color != null)
                {
                    return color.Color;
                }
                else
                {
                    return null;
                }
            }
        }

        public double HoveredBorderBrushOpacity
        {
            get
            {
                return this.Find.ByName<Border>("Background_Over").Opacity;
            }
        }

        public new ArtOfTest.WebAii.Silverlight.UI.Visibility HoveredBorderBrushVisibility
        {
            get
            {
                return this.Find.ByName<Border>("Background_Over").Visibility;
            }
        }

        public int ItemIndex
        {
            get
            {
                // Returns the inherited AbsoluteSiblingTagIndex unchanged.
                return AbsoluteSiblingTagIndex;
            }
        }

        #endregion

        public void Click()
        {
            // Simulated user click. Afterwards the parent IRadRibbonView is refreshed, so anything
            // read through it next comes from its state after the click rather than before.
            User.Click();
            this.Parent<IRadRibbonView>().Refresh();
        }

        #region Contextual tabs

        /// <summary>
        /// Static descriptor for the Boolean that controls contextual-tab visibility. It is read
        /// and written like IsSelected.
        /// </summary>
        private static ArtOfTest.WebAii.Silverlight.AutomationProperty isContextualTabVisibleProperty =
                    new ArtOfTest.WebAii.Silverlight.AutomationProperty("IsContextualTabVisible", typeof(Boolean));
        public bool IsContextualTabVisible
        {
            get
            {
                return (bool)GetProperty(isContextualTabVisibleProperty);
            }
            set
            {
                SetProperty(isContextualTabVisibleProperty, value);
            }
        }

        private static ArtOfTest.WebAii.Silverlight.AutomationProperty contextualGroupNameProperty =
            new ArtOfTest.WebAii.Silverlight.AutomationProperty("ContextualGroupName", typeof(String));
        public String ContextualGroupName
        {
            get
            {
                // Uses a cast rather than ToString, so a null group name comes back as null
                // instead of throwing.
                return (string)GetProperty(contextualGroupNameProperty);
            }
            set
            {
                SetProperty(contextualGroupNameProperty, value);
            }
        }

        #endregion
    }
}
