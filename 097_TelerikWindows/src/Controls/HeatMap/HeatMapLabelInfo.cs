using System;
using System.Windows;

namespace Telerik.Windows.Controls.HeatMap
{
    /// <summary>
    /// This class represents the label of a HeatMap.
    /// </summary>
    public sealed class HeatMapLabelInfo : DependencyObject
    {
		internal const string IsHoveredPropertyName = "IsHovered";
		/// <summary>
		/// Registered as a dependency property so templates and triggers can bind to hover state;
		/// the CLR wrapper is internal.
		/// </summary>
		internal static readonly DependencyProperty IsHoveredProperty = DependencyProperty.Register(
			IsHoveredPropertyName,
			typeof(bool),
			typeof(HeatMapLabelInfo),
			new PropertyMetadata(false));

		/// <summary>
		/// Gets or sets the label text.
		/// </summary>
		public string LabelText { get; set; }

		/// <summary>
		/// Position of this label among its row or column labels.
		/// </summary>
		internal int Index;

		internal bool IsHovered
		{
			get
			{
				return (bool)this.GetValue(IsHoveredProperty);
			}

			set
			{
				this.SetValue(IsHoveredProperty, value);
			}
		}
	}
}
