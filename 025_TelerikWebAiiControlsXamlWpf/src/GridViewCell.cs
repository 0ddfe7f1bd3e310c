/*
 * Wraps one grid view cell. It reads and writes the cell's state through named automation
 * properties and locates the content hosted inside the cell. Static AutomationProperty descriptors
 * give each property's name and type once. The getters pass a descriptor to GetProperty and cast
 * the result, and the setters pass the value to SetProperty. Child content is found by type under
 * the element named PART_ContentPresenter. Text prefers the literal text of a HighlightTextBlock
 * descendant. The explicit IGridViewCell members forward to the public ones.
 */
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using HyperlinkButton = ArtOfTest.WebAii.Silverlight.UI.HyperlinkButton;
using UIControl = ArtOfTest.WebAii.Silverlight.UI.Control;
using Control = ArtOfTest.WebAii.Controls.Xaml.Wpf.Control;
using CheckBox = ArtOfTest.WebAii.Controls.Xaml.Wpf.CheckBox;
using Image = ArtOfTest.WebAii.Controls.Xaml.Wpf.Image;
using TextBlock = ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock;
using ComboBox = ArtOfTest.WebAii.Controls.Xaml.Wpf.ComboBox;
using IGridViewCell = Telerik.WebAii.Controls.Xaml.IGridViewCell;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class GridViewCell : Control, IGridViewCell
    {
        /// <summary>
        /// The string must match the property name on the automation side. The bool getters unbox
        /// the result, so that property has to come back as a bool.
        /// </summary>
        private static AutomationProperty isCurrentProperty = new AutomationProperty("IsCurrent", typeof (bool));
        private static AutomationProperty isInEditModeProperty = new AutomationProperty("IsInEditMode", typeof (bool));
        private static AutomationProperty isContentValidProperty = new AutomationProperty("IsContentValid", typeof (bool));

        /// <summary>
        /// IsEditable is backed by the property named IsEnabled, so reading or setting IsEditable
        /// reads or sets IsEnabled.
        /// </summary>
        private static AutomationProperty isEditableProperty = new AutomationProperty("IsEnabled", typeof(bool));

        private static AutomationProperty isSelectedProperty = new AutomationProperty("IsSelected", typeof(bool));

        private static AutomationProperty valueProperty = new AutomationProperty("Value", typeof(object));

        [Browsable(true)]
        [Category("XAML Properties")]
        public bool IsCurrent
        {
            get
            {
                // This is an unboxing cast, so a null or non-bool result throws instead of turning
                // into false. The same holds for every bool getter here.
                return (bool) GetProperty(isCurrentProperty);
            }
            set
            {
                SetProperty(isCurrentProperty, value);
            }
        }

        [Browsable(true)]
        [Category("XAML Properties")]
        public bool IsInEditMode
        {
            get
            {
                return (bool)GetProperty(isInEditModeProperty);
            }
            set
            {
                SetProperty(isInEditModeProperty, value);
            }
        }

        [Browsable(true)]
        [Category("XAML Properties")]
        public bool IsEditable
        {
            get
            {
                return (bool) GetProperty(isEditableProperty);
            }
            set
            {
                SetProperty(isEditableProperty, value);
            }
        }

        [Browsable(true)]
        [Category("XAML Properties")]
        public bool IsSelected
        {
            get
            {
                return (bool) GetProperty(isSelectedProperty);
            }
            set
            {
                SetProperty(isSelectedProperty, value);
            }
        }

        public override string ToolTipText
        {
            get
            {
                string result = base.ToolTipText;

                return string.IsNullOrEmpty(result) ? base.ToolTipText : result;
            }
        }

        [Browsable(true)]
        [Category("XAML Properties")]
        public bool IsContentValid
        {
            get
            {
                return (bool)GetProperty(isContentValidProperty);
            }
            set
            {
                SetProperty(isContentValidProperty, value);
            }
        }

        [Browsable(true)]
        [Category("XAML Properties")]
        public object Value
        {
            // Returned untyped. Callers cast it to whatever type the cell's content actually
            // holds.
            get { return GetProperty(valueProperty); }
            set { SetProperty(valueProperty, value); }
        }

        public int Index
        {
            get
            {                
                // Computed on each read from the element's AbsoluteSiblingTagIndex rather than
                // stored. It gives the cell's position in the tree at the moment of the call.
                return (this).AbsoluteSiblingTagIndex;
            }
        }

        public CheckBox Checkbox
        {
            get
            {
                // Each content getter searches again under PART_ContentPresenter and returns the
                // first descendant of the requested type. A template holding two check boxes
                // yields only the first.
                return this.AlignementContentPresenter.Find.ByType<CheckBox>();
            }
        }

        public Image Image
        {
            get
            {
                return this.AlignementContentPresenter.Find.ByType<Image>();
            }
        }

        public HyperlinkButton HyperLinkButton
        {
            get
            {
                return this.AlignementContentPresenter.Find.ByType<HyperlinkButton>();
            }
        }

        public TextBlock TextBlockEditor
        {
            get
            {
                return this.AlignementContentPresenter.Find.ByType<TextBlock>();
            }
        }

        public ComboBox ComboBoxEditor
        {
            get
            {
                return this.AlignementContentPresenter.Find.ByType<ComboBox>();
            }
        }

        public override string Text
        {
            get
            {
                // Looks for any descendant whose type name is HighlightTextBlock. When one is
                // found, its literal text content is returned; otherwise the base control's Text
                // is used.
                FrameworkElement f = ArtOfTest.WebAii.Controls.Xaml.XamlControlHelper.FindElementByType(this, "HighlightTextBlock");

                if (f != null)
                {
                    return f.TextLiteralContent;
                }
                else
                {
                    return base.Text;
                }
            }
        }

        /// <summary>
        /// Found again on every access. All five content getters go through this property, so each
        /// of their reads costs two lookups.
        /// </summary>
        private FrameworkElement AlignementContentPresenter
        {
            get
            {
                return this.Find.ByName("PART_ContentPresenter");
            }
        }
        
        #region explicit interface definitions

        int IGridViewCell.Index
        {
            get
            {
                return Index; 
            }
        }

        bool IGridViewCell.IsCurrent
        {
            get
            {
                return IsCurrent;
            }
            set
            {
                IsCurrent = value;
            }
        }

        bool IGridViewCell.IsInEditMode
        {
            get
            {
                return IsInEditMode;
            }
            set
            {
                IsInEditMode = value;
            }
        }

        bool IGridViewCell.IsEditable
        {
            get
            {
                return IsEditable;
            }
            set
            {
                IsEditable = value;
            }
        }

        bool IGridViewCell.IsContentValid
        {
            get
            {
                return IsContentValid;
            }
            set
            {
                IsContentValid = value;
            }
        }

        #endregion //explicit interface definitions
    }
}
