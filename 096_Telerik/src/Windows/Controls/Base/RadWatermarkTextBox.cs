using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// What happens to the text when the control gets focus.
    /// </summary>
    public enum SelectionOnFocus
    {
        Unchanged,
        SelectAll,
        CaretToBeginning,
        CaretToEnd,
        SelectInitialValue,
        CaretToEditableFocusedPosition,
        CaretToEditableCloseFocusedPosition,
        FirstDigitBeforeDecimalSeparator,
        FirstDigitAfterDecimalSeparator
    }

    /// <summary>
    /// When the watermark hides.
    /// </summary>
    public enum WatermarkBehavior
    {
        HideOnClick,
        HideOnTextEntered
    }

    public enum ShowPasswordButtonVisibilityMode
    {
        Always,
        Auto,
        Never
    }

    public enum MaterialShadowDepth
    {
        Depth0,
        Depth1,
        Depth2,
        Depth3,
        Depth4,
        Depth5
    }

    /// <summary>
    /// A text box that shows WatermarkContent while it is empty (and, by WatermarkBehavior, until
    /// it has focus or text).
    /// </summary>
    public class RadWatermarkTextBox : TextBox
    {
        public static readonly DependencyProperty WatermarkContentProperty = DependencyProperty.Register("WatermarkContent", typeof(object), typeof(RadWatermarkTextBox), new PropertyMetadata(null));
        public static readonly DependencyProperty WatermarkTemplateProperty = DependencyProperty.Register("WatermarkTemplate", typeof(DataTemplate), typeof(RadWatermarkTextBox), new PropertyMetadata(null));
        public static readonly DependencyProperty SelectionOnFocusProperty = DependencyProperty.Register("SelectionOnFocus", typeof(SelectionOnFocus), typeof(RadWatermarkTextBox), new PropertyMetadata(SelectionOnFocus.Unchanged));
        public static readonly DependencyProperty WatermarkBehaviorProperty = DependencyProperty.Register("WatermarkBehavior", typeof(WatermarkBehavior), typeof(RadWatermarkTextBox), new PropertyMetadata(WatermarkBehavior.HideOnClick, (d, e) => ((RadWatermarkTextBox)d).UpdateWatermark()));
        public static readonly DependencyProperty CurrentTextProperty = DependencyProperty.Register("CurrentText", typeof(string), typeof(RadWatermarkTextBox), new PropertyMetadata(string.Empty));
        private static readonly DependencyPropertyKey IsWatermarkVisiblePropertyKey = DependencyProperty.RegisterReadOnly("IsWatermarkVisible", typeof(bool), typeof(RadWatermarkTextBox), new PropertyMetadata(true));
        public static readonly DependencyProperty IsWatermarkVisibleProperty = IsWatermarkVisiblePropertyKey.DependencyProperty;

        public RadWatermarkTextBox()
        {
            this.SetDefaultStyleKey();
        }

        public object WatermarkContent
        {
            get { return this.GetValue(WatermarkContentProperty); }
            set { this.SetValue(WatermarkContentProperty, value); }
        }

        public DataTemplate WatermarkTemplate
        {
            get { return (DataTemplate)this.GetValue(WatermarkTemplateProperty); }
            set { this.SetValue(WatermarkTemplateProperty, value); }
        }

        public SelectionOnFocus SelectionOnFocus
        {
            get { return (SelectionOnFocus)this.GetValue(SelectionOnFocusProperty); }
            set { this.SetValue(SelectionOnFocusProperty, value); }
        }

        public WatermarkBehavior WatermarkBehavior
        {
            get { return (WatermarkBehavior)this.GetValue(WatermarkBehaviorProperty); }
            set { this.SetValue(WatermarkBehaviorProperty, value); }
        }

        /// <summary>
        /// The text as typed so far (Text follows it when the binding updates).
        /// </summary>
        public string CurrentText
        {
            get { return (string)this.GetValue(CurrentTextProperty); }
            set { this.SetValue(CurrentTextProperty, value); }
        }

        public bool IsWatermarkVisible
        {
            get { return (bool)this.GetValue(IsWatermarkVisibleProperty); }
        }

        internal virtual void SetDefaultStyleKey()
        {
            StyleManager.SetDefaultStyleKey(this, typeof(RadWatermarkTextBox));
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            this.CurrentText = this.Text;
            this.UpdateWatermark();
        }

        protected override void OnGotKeyboardFocus(System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            switch (this.SelectionOnFocus)
            {
                case SelectionOnFocus.SelectAll:
                    this.SelectAll();
                    break;
                case SelectionOnFocus.CaretToBeginning:
                    this.CaretIndex = 0;
                    break;
                case SelectionOnFocus.CaretToEnd:
                    this.CaretIndex = this.Text.Length;
                    break;
            }
            this.UpdateWatermark();
        }

        protected override void OnLostKeyboardFocus(System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            base.OnLostKeyboardFocus(e);
            this.UpdateWatermark();
        }

        private void UpdateWatermark()
        {
            bool visible = string.IsNullOrEmpty(this.Text) && (this.WatermarkBehavior == WatermarkBehavior.HideOnTextEntered || !this.IsKeyboardFocusWithin);
            this.SetValue(IsWatermarkVisiblePropertyKey, visible);
        }
    }
}
