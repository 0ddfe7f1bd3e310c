/*
 * Implements a toolbar control that drives a RadPdfViewer assigned through a dependency property.
 * When a viewer is set, the toolbar subscribes to its ScaleFactorChanged event to show the zoom
 * level as percent text in the combo box. It also subscribes to the page count change on the
 * viewer's FixedDocumentViewer descriptor to cap the page number box. In the other direction,
 * picking or typing a percent in the combo box writes that value divided by 100 to the viewer's
 * ScaleFactor. A set of boolean Has* properties feeds one callback that shows or hides five
 * separators, one per button group. Template parts are only found in OnApplyTemplate, so the
 * handlers that can run before then check for a missing part.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Core;
using SynoNia.Xaml.Controls.PdfViewer;
using SynoNia.Xaml.Controls.Input;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace SynoNia.Xaml.Controls
{
    public class RadPdfViewerToolBar : Control
    {
        /// <summary>
        /// Setting this property runs OnPdfViewerChanged, which moves the scale factor subscription
        /// from the old viewer to the new one. Null is allowed and leaves the toolbar with no
        /// viewer attached.
        /// </summary>
        public static readonly DependencyProperty RadPdfViewerProperty =
            DependencyProperty.Register(nameof(RadPdfViewer), typeof(RadPdfViewer), typeof(RadPdfViewerToolBar), new PropertyMetadata(null, OnPdfViewerChanged));

        /// <summary>
        /// Each Has* property defaults to true and uses the same OnButtonVisibilityChangedChanged
        /// callback, so changing any of them recomputes all five separators at once. Within this
        /// class they are read only by UpdateSeparatorsVisibility.
        /// </summary>
        public static readonly DependencyProperty HasOpenButtonProperty =
            DependencyProperty.Register(nameof(HasOpenButton), typeof(bool), typeof(RadPdfViewerToolBar), new PropertyMetadata(true, OnButtonVisibilityChangedChanged));

        public static readonly DependencyProperty HasSaveButtonProperty =
            DependencyProperty.Register(nameof(HasSaveButton), typeof(bool), typeof(RadPdfViewerToolBar), new PropertyMetadata(true, OnButtonVisibilityChangedChanged));

        public static readonly DependencyProperty HasPrintButtonProperty =
            DependencyProperty.Register(nameof(HasPrintButton), typeof(bool), typeof(RadPdfViewerToolBar), new PropertyMetadata(true, OnButtonVisibilityChangedChanged));

        public static readonly DependencyProperty HasCounterclockwiseButtonProperty =
            DependencyProperty.Register(nameof(HasCounterclockwiseButton), typeof(bool), typeof(RadPdfViewerToolBar), new PropertyMetadata(true, OnButtonVisibilityChangedChanged));

        public static readonly DependencyProperty HasClockwiseButtonProperty =
            DependencyProperty.Register(nameof(HasClockwiseButton), typeof(bool), typeof(RadPdfViewerToolBar), new PropertyMetadata(true, OnButtonVisibilityChangedChanged));

        public static readonly DependencyProperty HasPageUpButtonProperty =
            DependencyProperty.Register(nameof(HasPageUpButton), typeof(bool), typeof(RadPdfViewerToolBar), new PropertyMetadata(true, OnButtonVisibilityChangedChanged));

        public static readonly DependencyProperty HasPageDownButtonProperty =
            DependencyProperty.Register(nameof(HasPageDownButton), typeof(bool), typeof(RadPdfViewerToolBar), new PropertyMetadata(true, OnButtonVisibilityChangedChanged));

        public static readonly DependencyProperty HasPagesCountGroupProperty =
            DependencyProperty.Register(nameof(HasPagesCountGroup), typeof(bool), typeof(RadPdfViewerToolBar), new PropertyMetadata(true, OnButtonVisibilityChangedChanged));

        public static readonly DependencyProperty HasZoomInButtonProperty =
            DependencyProperty.Register(nameof(HasZoomInButton), typeof(bool), typeof(RadPdfViewerToolBar), new PropertyMetadata(true, OnButtonVisibilityChangedChanged));

        public static readonly DependencyProperty HasZoomOutButtonProperty =
            DependencyProperty.Register(nameof(HasZoomOutButton), typeof(bool), typeof(RadPdfViewerToolBar), new PropertyMetadata(true, OnButtonVisibilityChangedChanged));

        public static readonly DependencyProperty HasPercentComboBoxProperty =
            DependencyProperty.Register(nameof(HasPercentComboBox), typeof(bool), typeof(RadPdfViewerToolBar), new PropertyMetadata(true, OnButtonVisibilityChangedChanged));

        public static readonly DependencyProperty HasFitToPageButtonProperty =
            DependencyProperty.Register(nameof(HasFitToPageButton), typeof(bool), typeof(RadPdfViewerToolBar), new PropertyMetadata(true, OnButtonVisibilityChangedChanged));

        public static readonly DependencyProperty HasFitToWidthButtonProperty =
            DependencyProperty.Register(nameof(HasFitToWidthButton), typeof(bool), typeof(RadPdfViewerToolBar), new PropertyMetadata(true, OnButtonVisibilityChangedChanged));

        public static readonly DependencyProperty HasPanTextSelectionGroupProperty =
            DependencyProperty.Register(nameof(HasPanTextSelectionGroup), typeof(bool), typeof(RadPdfViewerToolBar), new PropertyMetadata(true, OnButtonVisibilityChangedChanged));

        public static readonly DependencyProperty HasSignatureButtonProperty =
            DependencyProperty.Register(nameof(HasSignatureButton), typeof(bool), typeof(RadPdfViewerToolBar), new PropertyMetadata(true, OnButtonVisibilityChangedChanged));

        /// <summary>
        /// Static, so every toolbar instance shares it. It is used only to turn a group's bool into
        /// the Visibility set on a separator.
        /// </summary>
        private static readonly BoolToVisibilityConverter boolToVisibilityConverter = new BoolToVisibilityConverter();

        /// <summary>
        /// Keeps the current PART_PercentComboBox so its handlers can be detached when the template
        /// is applied again.
        /// </summary>
        private ComboBox percentComboBox;
        /// <summary>
        /// Filled by GetPercentValues when the combo box is found. OnPercentComboBoxTextSubmitted
        /// reads it, and that handler is attached only after the list has been built, so the list
        /// is never null there.
        /// </summary>
        private List<Percent> percentList;
        /// <summary>
        /// There is one separator per button group. Each is null until OnApplyTemplate finds it,
        /// and UpdateSeparatorsVisibility skips any that are missing.
        /// </summary>
        private AppBarSeparator firstSeparator;
        private AppBarSeparator secondSeparator;
        private AppBarSeparator thirdSeparator;
        private AppBarSeparator fourthSeparator;
        private AppBarSeparator fifthSeparator;
        /// <summary>
        /// Page number input whose Maximum follows the viewer's page count through the handler
        /// added in OnPdfViewerChanged.
        /// </summary>
        private RadNumericBox numericBox;

        /// <summary>
        /// Setting DefaultStyleKey to this type makes the platform use the default style and
        /// template for RadPdfViewerToolBar, which OnApplyTemplate then searches for named parts.
        /// </summary>
        public RadPdfViewerToolBar()
        {
            TelerikLicense.Verify(this);
            this.DefaultStyleKey = typeof(RadPdfViewerToolBar);
        }

        public RadPdfViewer RadPdfViewer
        {
            get
            {
                return (RadPdfViewer)this.GetValue(RadPdfViewerProperty);
            }
            set
            {
                this.SetValue(RadPdfViewerProperty, value);
            }
        }

        /// <summary>
        /// Wrappers like this one only read and write the dependency property. The change callback,
        /// not the setter, updates the separators, so a binding or style that sets the value has
        /// the same effect as this setter.
        /// </summary>
        public bool HasOpenButton
        {
            get
            {
                return (bool)this.GetValue(HasOpenButtonProperty);
            }
            set
            {
                this.SetValue(HasOpenButtonProperty, value);
            }
        }

        public bool HasSaveButton
        {
            get
            {
                return (bool)this.GetValue(HasSaveButtonProperty);
            }
            set
            {
                this.SetValue(HasSaveButtonProperty, value);
            }
        }

        public bool HasPrintButton
        {
            get
            {
                return (bool)this.GetValue(HasPrintButtonProperty);
            }
            set
            {
                this.SetValue(HasPrintButtonProperty, value);
            }
        }

        public bool HasCounterclockwiseButton
        {
            get
            {
                return (bool)this.GetValue(HasCounterclockwiseButtonProperty);
            }
            set
            {
                this.SetValue(HasCounterclockwiseButtonProperty, value);
            }
        }

        public bool HasClockwiseButton
        {
            get
            {
                return (bool)this.GetValue(HasClockwiseButtonProperty);
            }
            set
            {
                this.SetValue(HasClockwiseButtonProperty, value);
            }
        }

        public bool HasPageUpButton
        {
            get
            {
                return (bool)this.GetValue(HasPageUpButtonProperty);
            }
            set
            {
                this.SetValue(HasPageUpButtonProperty, value);
            }
        }

        public bool HasPageDownButton
        {
            get
            {
                return (bool)this.GetValue(HasPageDownButtonProperty);
            }
            set
            {
                this.SetValue(HasPageDownButtonProperty, value);
            }
        }

        public bool HasPagesCountGroup
        {
            get
            {
                return (bool)this.GetValue(HasPagesCountGroupProperty);
            }
            set
            {
                this.SetValue(HasPagesCountGroupProperty, value);
            }
        }

        public bool HasZoomInButton
        {
            get
            {
                return (bool)this.GetValue(HasZoomInButtonProperty);
            }
            set
            {
                this.SetValue(HasZoomInButtonProperty, value);
            }
        }

        public bool HasZoomOutButton
        {
            get
            {
                return (bool)this.GetValue(HasZoomOutButtonProperty);
            }
            set
            {
                this.SetValue(HasZoomOutButtonProperty, value);
            }
        }

        public bool HasPercentComboBox
        {
            get
            {
                return (bool)this.GetValue(HasPercentComboBoxProperty);
            }
            set
            {
                this.SetValue(HasPercentComboBoxProperty, value);
            }
        }

        public bool HasFitToWidthButton
        {
            get
            {
                return (bool)this.GetValue(HasFitToWidthButtonProperty);
            }
            set
            {
                this.SetValue(HasFitToWidthButtonProperty, value);
            }
        }

        public bool HasFitToPageButton
        {
            get
            {
                return (bool)this.GetValue(HasFitToPageButtonProperty);
            }
            set
            {
                this.SetValue(HasFitToPageButtonProperty, value);
            }
        }

        /// <summary>
        /// HasPanTextSelectionGroup and HasSignatureButton raise the same callback, but neither one
        /// belongs to a separator group. Changing them reruns the separator logic without altering
        /// any result.
        /// </summary>
        public bool HasPanTextSelectionGroup
        {
            get
            {
                return (bool)this.GetValue(HasPanTextSelectionGroupProperty);
            }
            set
            {
                this.SetValue(HasPanTextSelectionGroupProperty, value);
            }
        }

        public bool HasSignatureButton
        {
            get
            {
                return (bool)this.GetValue(HasSignatureButtonProperty);
            }
            set
            {
                this.SetValue(HasSignatureButtonProperty, value);
            }
        }

        /// <summary>
        /// This can run more than once for the same control, and each run replaces the cached parts
        /// with those of the new template.
        /// </summary>
        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Detaching from the previous combo box first stops an old template's part from still
            // setting the viewer's scale factor after the template is replaced.
            if (this.percentComboBox != null)
            {
                this.percentComboBox.TextSubmitted -= this.OnPercentComboBoxTextSubmitted;
                this.percentComboBox.SelectionChanged -= this.OnPercentComboBoxSelectionChanged;
            }

            this.percentComboBox = this.GetTemplateChild("PART_PercentComboBox") as ComboBox;
            if (this.percentComboBox != null)
            {
                // GetPercentValues also rebuilds percentList here, before the TextSubmitted
                // handler that depends on it is attached.
                this.percentComboBox.ItemsSource = this.GetPercentValues();
                this.percentComboBox.TextSubmitted += this.OnPercentComboBoxTextSubmitted;
                this.percentComboBox.SelectionChanged += this.OnPercentComboBoxSelectionChanged;
                // Index 4 in the list from GetPercentValues is the 100 entry (10, 25, 50, 75,
                // 100). On load, the resulting selection change sets the viewer's ScaleFactor to
                // 100 / 100 = 1. The lambda stays attached, so if Loaded is raised again the
                // selection is reset to 100.
                this.percentComboBox.Loaded += (o, e) => (o as ComboBox).SelectedIndex = 4;
            }

            // Separators are only looked up here. Their visibility is recomputed when a Has*
            // property changes, not at this point.
            this.firstSeparator = this.GetTemplateChild("PART_FirstSeparator") as AppBarSeparator;
            this.secondSeparator = this.GetTemplateChild("PART_SecondSeparator") as AppBarSeparator;
            this.thirdSeparator = this.GetTemplateChild("PART_ThirdSeparator") as AppBarSeparator;
            this.fourthSeparator = this.GetTemplateChild("PART_FourthSeparator") as AppBarSeparator;
            this.fifthSeparator = this.GetTemplateChild("PART_FifthSeparator") as AppBarSeparator;
            // If the template has no element with this name, the page count handler finds null and
            // leaves Maximum unchanged.
            this.numericBox = this.GetTemplateChild("PART_CurrentPageNumberInput") as RadNumericBox;
        }

        /// <summary>
        /// Runs on every change of RadPdfViewer, including changes to and from null.
        /// </summary>
        private static void OnPdfViewerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadPdfViewerToolBar toolbar = d as RadPdfViewerToolBar;
            if (toolbar != null)
            {
                // The handler is put in a variable once. Removing it from the old viewer works
                // because a delegate for the same instance method on the same toolbar compares
                // equal to the one that was added.
                EventHandler<ScaleFactorChangedEventArgs> scaleFactorChangedHandler = toolbar.OnViewerScaleFactorChanged;
                RadPdfViewer oldViewer = e.OldValue as RadPdfViewer;
                if (oldViewer != null)
                {
                    oldViewer.ScaleFactorChanged -= scaleFactorChangedHandler;
                }

                RadPdfViewer newViewer = e.NewValue as RadPdfViewer;
                if (newViewer != null)
                {
                    newViewer.ScaleFactorChanged += scaleFactorChangedHandler;
                    // The lambda captures the toolbar and newViewer and sets Maximum only when
                    // that viewer's page count changes. The current count is not copied here, so
                    // Maximum waits for the next PagesCountChanged event.
                    newViewer.CommandDescriptors.FixedDocumentViewer.PagesCountChanged += (object o, EventArgs a) =>
                    {
                        // numericBox is still null if the template has not been applied or lacks
                        // the part.
                        if (toolbar.numericBox != null)
                        {
                            toolbar.numericBox.Maximum = newViewer.CommandDescriptors.FixedDocumentViewer.PagesCount;
                        }
                    };
                }
            }
        }

        /// <summary>
        /// Ignores which property changed and its old and new values, because every Has* change
        /// recomputes all separators.
        /// </summary>
        private static void OnButtonVisibilityChangedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UpdateSeparatorsVisibility((RadPdfViewerToolBar)d);
        }

        /// <summary>
        /// Each separator is shown from an OR over its own group. For example, with HasZoomInButton
        /// and HasZoomOutButton false but HasPercentComboBox true, the fourth separator still gets
        /// the converter's value for true.
        /// </summary>
        private static void UpdateSeparatorsVisibility(RadPdfViewerToolBar toolBar)
        {
            if (toolBar.firstSeparator != null)
            {
                bool firstSeparatorVisibility = toolBar.HasOpenButton || toolBar.HasSaveButton || toolBar.HasPrintButton;
                toolBar.firstSeparator.Visibility = GetVisibilityFromConverter(firstSeparatorVisibility);
            }

            if (toolBar.secondSeparator != null)
            {
                bool secondSeparatorVisibility = toolBar.HasCounterclockwiseButton || toolBar.HasClockwiseButton;
                toolBar.secondSeparator.Visibility = GetVisibilityFromConverter(secondSeparatorVisibility);
            }

            if (toolBar.thirdSeparator != null)
            {
                bool thirdSeparatorVisibility = toolBar.HasPageUpButton || toolBar.HasPageDownButton || toolBar.HasPagesCountGroup;
                toolBar.thirdSeparator.Visibility = GetVisibilityFromConverter(thirdSeparatorVisibility);
            }
            if (toolBar.fourthSeparator != null)
            {
                bool fourthSeparatorVisibility = toolBar.HasZoomInButton || toolBar.HasZoomOutButton || toolBar.HasPercentComboBox;
                toolBar.fourthSeparator.Visibility = GetVisibilityFromConverter(fourthSeparatorVisibility);
            }
            if (toolBar.fifthSeparator != null)
            {
                bool fifthSeparatorVisibility = toolBar.HasFitToPageButton || toolBar.HasFitToWidthButton;
                toolBar.fifthSeparator.Visibility = GetVisibilityFromConverter(fifthSeparatorVisibility);
            }
        }

        /// <summary>
        /// The converter is called with a null parameter and language, so only the bool value
        /// decides the result.
        /// </summary>
        private static Visibility GetVisibilityFromConverter(bool value)
        {
            return (Visibility)boolToVisibilityConverter.Convert(value, typeof(bool), null, null);
        }

        /// <summary>
        /// Formats the scale as a percent with at most two decimals, using the current culture. A
        /// ScaleFactor of 1.5 gives "150%" and 0.33333 gives "33.33%".
        /// </summary>
        private void OnViewerScaleFactorChanged(object sender, ScaleFactorChangedEventArgs ev)
        {
            if (this.percentComboBox != null)
            {
                this.percentComboBox.Text = string.Format("{0:0.##}%", ev.NewScaleFactor * 100);
            }
        }

        /// <summary>
        /// SelectedItem is null or not a Percent when the selection is cleared, and nothing is sent
        /// then. With a viewer present, picking the 100 entry sets ScaleFactor to 1.
        /// </summary>
        private void OnPercentComboBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Percent selectedPercent = this.percentComboBox.SelectedItem as Percent;

            if (selectedPercent != null && this.RadPdfViewer != null)
            {
                this.RadPdfViewer.ScaleFactor = selectedPercent.Value / 100;
            }
        }

        /// <summary>
        /// The committed text must be a plain number, because double.TryParse with default styles
        /// rejects a percent sign. So "150%" takes the fallback branch, while "150" sets
        /// ScaleFactor to 1.5.
        /// </summary>
        private void OnPercentComboBoxTextSubmitted(ComboBox sender, ComboBoxTextSubmittedEventArgs args)
        {
            double newValue;
            if (double.TryParse(sender.Text, out newValue))
            {
                // Accepts any value in the preset list or strictly between 0 and 2000. A value of
                // 2000 gets through only by matching the list, while 0, negative numbers and 2500
                // are rejected.
                if (this.percentList.Any(x => (x.Value == newValue)) || (newValue > 0 && newValue < 2000))
                {
                    // A Percent that is not in the list is not selected and raises no
                    // SelectionChanged, so the value is also pushed to the viewer directly.
                    sender.SelectedItem = new Percent(newValue);
                    if (this.RadPdfViewer != null)
                    {
                        this.RadPdfViewer.ScaleFactor = newValue / 100;
                    }
                }
                else
                {
                    // Rejected input is replaced by the text of the current selection. When
                    // nothing is selected, the typed text stays as it is.
                    if (sender.SelectedValue != null)
                    {
                        sender.Text = sender.SelectedValue.ToString();
                    }
                }
            }
            else
            {
                if (sender.SelectedValue != null)
                {
                    sender.Text = sender.SelectedValue.ToString();
                }
            }

            // Marking the event handled keeps the ComboBox from applying its own processing of the
            // submitted text on top of what this handler has set.
            args.Handled = true;
        }

        /// <summary>
        /// Creates a new list on every call and stores it in percentList, so the combo box items
        /// and the values checked in OnPercentComboBoxTextSubmitted are the same instances. The
        /// order matters because the Loaded handler selects by index.
        /// </summary>
        private List<Percent> GetPercentValues()
        {
            this.percentList = new List<Percent>()
            {
                new Percent(10),
                new Percent(25),
                new Percent(50),
                new Percent(75),
                new Percent(100),
                new Percent(150),
                new Percent(200),
                new Percent(500),
                new Percent(1000),
                new Percent(2000),
            };

            return this.percentList;
        }
    }
}
