namespace Telerik.Windows.Controls.GridView
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Represents the indentation presenter of a cell, a group row, etc.
    /// </summary>
    public class IndentPresenter : ItemsControl
    {
        /// <summary>
        /// Indentation level dependency property.
        /// </summary>
        public static readonly DependencyProperty IndentLevelProperty;

        /// <summary>
        /// Initializes a new instance of the IndentPresenter class.
        /// </summary>
        public IndentPresenter()
        {
            // The indent is visual only, so it takes no keyboard focus.
            this.IsTabStop = false;
        }

        static IndentPresenter()
        {
            IndentLevelProperty = DependencyProperty.Register("IndentLevel", typeof(int), typeof(IndentPresenter), new PropertyMetadata(0, new PropertyChangedCallback(OnIndentLevelChange)));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(IndentPresenter), new FrameworkPropertyMetadata(typeof(IndentPresenter)));
        }

        /// <summary>
        /// Sets the default style key of the IndentPresenter when it is initialized.
        /// </summary>
        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
            // Sets the default style key through StyleManager as well, so theming finds this
            // control's style.
            Controls.StyleManager.SetDefaultStyleKey(this, typeof(IndentPresenter));
        }

        /// <summary>
        /// Gets/sets the IndentLevel property.
        /// </summary>
        public int IndentLevel
        {
            get { return (int)this.GetValue(IndentLevelProperty); }
            set { this.SetValue(IndentLevelProperty, value); }
        }

        private static void OnIndentLevelChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            IndentPresenter indentPresenter = d as IndentPresenter;
            if (indentPresenter != null)
            {
                // One empty item per level makes the items control draw one indent cell for each
                // level; a level of 3 gives three cells.
                indentPresenter.ItemsSource = new int[(int)e.NewValue];
            }
        }
    }
}
