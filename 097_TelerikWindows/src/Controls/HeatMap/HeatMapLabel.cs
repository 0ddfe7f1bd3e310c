using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using Telerik.Windows.Automation.Peers;

namespace Telerik.Windows.Controls.HeatMap
{   
	/// <summary>
	/// This is the base class which implements the generic functionality of the HeatMapLabel.
	/// </summary>
    public abstract class HeatMapLabel : Control
    {
		/// <summary>
		/// Identifies the AppliedLabelStyle dependency property. This field is read-only.
		/// </summary>
		public static readonly DependencyProperty AppliedLabelStyleProperty;

		/// <summary>
		/// Identifies the LabelText dependency property. This field is read-only.
		/// </summary>
        public static readonly DependencyProperty LabelTextProperty = DependencyProperty.Register(
            "LabelText",
            typeof(string),
            typeof(HeatMapLabel),
            new PropertyMetadata(string.Empty));

		/// <summary>
		/// Identifies the LabelStyle dependency property. This field is read-only.
		/// </summary>
		public static readonly DependencyProperty LabelStyleProperty = DependencyProperty.Register(
            "LabelStyle",
            typeof(Style),
            typeof(HeatMapLabel),
            new PropertyMetadata(null, LabelStylePropertyChanged));

		/// <summary>
		/// Identifies the HoveredLabelStyle dependency property. This field is read-only.
		/// </summary>
		public static readonly DependencyProperty HoveredLabelStyleProperty = DependencyProperty.Register(
			"HoveredLabelStyle",
			typeof(Style),
			typeof(HeatMapLabel),
			new PropertyMetadata(null, HoveredLabelStylePropertyChanged));

		/// <summary>
		/// Identifies the IsHovered dependency property. This field is read-only.
		/// </summary>
		public static readonly DependencyProperty IsHoveredProperty = DependencyProperty.Register(
			"IsHovered",
			typeof(bool),
			typeof(HeatMapLabel),
			new PropertyMetadata(false, IsHoveredPropertyChanged));

		/// <summary>
		/// The key is kept private so only this class can set AppliedLabelStyle; outside code can
		/// only read it.
		/// </summary>
		private static readonly DependencyPropertyKey AppliedLabelStylePropertyKey;

		/// <summary>
		/// Position of this label among its row or column labels.
		/// </summary>
		internal int Index;

		/// <summary>
		/// Initializes static members of the HeatMapLabel class.
		/// </summary>
		static HeatMapLabel()
        {
			AppliedLabelStylePropertyKey = DependencyPropertyExtensions.RegisterReadOnly("AppliedLabelStyle", typeof(Style), typeof(HeatMapLabel), new PropertyMetadata());
			AppliedLabelStyleProperty = AppliedLabelStylePropertyKey.DependencyProperty;
		}

		/// <summary>
		/// Gets or sets the text of the label.
		/// </summary>
		public string LabelText
        {
            get { return (string)this.GetValue(LabelTextProperty); }
            set { this.SetValue(LabelTextProperty, value); }
        }

		/// <summary>
		/// Gets or sets the style of the label.
		/// </summary>
		public Style LabelStyle
        {
            get { return (Style)this.GetValue(LabelStyleProperty); }
            set { this.SetValue(LabelStyleProperty, value); }
        }

		/// <summary>
		/// Gets the applied style to the label.
		/// </summary>
		public Style AppliedLabelStyle
		{
			get { return (Style)this.GetValue(AppliedLabelStyleProperty); }
		}

		/// <summary>
		/// Gets or sets the style of the label when it is hovered.
		/// </summary>
		public Style HoveredLabelStyle
		{
			get { return (Style)this.GetValue(HoveredLabelStyleProperty); }
			set { this.SetValue(HoveredLabelStyleProperty, value); }
		}

		/// <summary>
		/// Gets or sets a value showing whether the item is hovered.
		/// </summary>
		public bool IsHovered
		{
			get { return (bool)this.GetValue(IsHoveredProperty); }
			set { this.SetValue(IsHoveredProperty, value); }
		}

        /// <summary>
        /// When implemented in a derived class, returns class-specific <see cref="T:System.Windows.Automation.Peers.AutomationPeer"/> subclass to be used by the Silverlight automation infrastructure.
        /// </summary>
        /// <returns>
        /// The class-specific subclass that is to be used by the Silverlight automation infrastructure.
        /// </returns>
		protected override AutomationPeer OnCreateAutomationPeer()
        {
            // An unknown mode falls through to the advanced peer.
            var mode = ((AutomationMode)AutomationManager.AutomationMode);

            switch (mode)
            {
                case AutomationMode.Disabled:
                    return null;

                case AutomationMode.Enabled:
                    return base.OnCreateAutomationPeer();

                case AutomationMode.Advanced:
                default:
                    return new HeatMapLabelAutomationPeer(this);
            }
        }

        private static void HoveredLabelStylePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var element = (HeatMapLabel)(object)sender;
            element.UpdateAppliedLabelStyle();
        }

        private static void LabelStylePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
			var element = (HeatMapLabel)(object)sender;
			element.UpdateAppliedLabelStyle();
        }

		private static void IsHoveredPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			var element = (HeatMapLabel)(object)sender;
			element.UpdateAppliedLabelStyle();
		}

		private void UpdateAppliedLabelStyle()
		{
			if (this.IsHovered)
			{
				// While hovered with no hover style, the current applied style stays in place.
				if (this.HoveredLabelStyle != null)
				{
					this.SetValue(AppliedLabelStylePropertyKey, this.HoveredLabelStyle);
				}
			}
			else
			{
				// Not hovered: LabelStyle is always applied, even when it is null.
				this.SetValue(AppliedLabelStylePropertyKey, this.LabelStyle);
			}
		}
	}
}
