namespace Telerik.Windows.Controls
{
	using System;
	using System.Windows;
	using System.Windows.Controls;

	/// <summary>
	/// Visual states that style the first item in a button group differently from the rest.
	/// </summary>
	[TemplateVisualState(Name = "FirstContainer", GroupName = "CollectionOrderStates")]
	[TemplateVisualState(Name = "DefaultContainer", GroupName = "CollectionOrderStates")]
	public class RadButtonGroupItem : ContentControl
	{
        private bool isFirstContainer;

        static RadButtonGroupItem()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(RadButtonGroupItem), new FrameworkPropertyMetadata(typeof(RadButtonGroupItem)));
        }
        
        /// <summary>
		/// Initializes a new instance of the <see cref="RadButtonGroupItem"/> class.
		/// </summary>
		public RadButtonGroupItem()
		{
		}

        /// <summary>
        /// Called when a derived class applies a  <see cref="T:System.Windows.Style" />.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The state is applied again once the template exists, because a state set earlier had
            // no template parts to act on.
            this.ChangeVisualState(true);
        }        

        /// <summary>
        /// Resets the control theme.
        /// </summary>
        public void ResetTheme()
        {
            // Puts the default style key back so the theme set through StyleManager is applied
            // again.
            StyleManager.SetDefaultStyleKey(this, typeof(RadButtonGroupItem));
        }

        /// <summary>
        /// Sets whether this item is the first container.
        /// </summary>
        internal void SetIsFirstContainer(bool value)
        {
            // Called by the owning group when item order changes; the state is updated right away.
            this.isFirstContainer = value;
            this.ChangeVisualState(true);
        }

		/// <summary>
		/// Raises the <see cref="E:System.Windows.FrameworkElement.Initialized"/> event. 
		/// This method is invoked whenever <see cref="P:System.Windows.FrameworkElement.IsInitialized"/> is set to true internally.
		/// </summary>
		/// <param name="e">The <see cref="T:System.Windows.RoutedEventArgs"/> that contains the event data.</param>
		protected override void OnInitialized(EventArgs e)
		{
			base.OnInitialized(e);
			// The default style key is set after base initialisation so the StyleManager theme is
			// used for this item.
			StyleManager.SetDefaultStyleKey(this, typeof(RadButtonGroupItem));
		}

        #region methods

        private void ChangeVisualState(bool useTransitions)
        {
            if (this.isFirstContainer)
            {
                VisualStateManager.GoToState(this, "FirstContainer", useTransitions);
            }
            else
            {
                VisualStateManager.GoToState(this, "DefaultContainer", useTransitions);
            }
        }
        
        #endregion
    }
}
