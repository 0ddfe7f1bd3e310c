/*
 * Lets tests read a ribbon backstage item's selection state and the look of two named template
 * parts. IsSelected, IsFocused and IsSelectable go through bool automation properties. The other
 * getters find a named element in the live visual tree on every call: the Rectangle inside the
 * grid named SelectedVisualState, and the border named OuterBorder. Nothing found in the tree is
 * cached between calls. Color getters return the brush color only when the brush is a
 * SolidColorBrush, and null otherwise. Opacity and visibility getters read the element directly.
 */
namespace Telerik.WebAii.Controls.Xaml.Wpf
{
	using ArtOfTest.WebAii.Controls.Xaml.Wpf;
	using ArtOfTest.WebAii.Silverlight;
	using ArtOfTest.WebAii.Silverlight.UI;
	using Telerik.WebAii.Controls.Xaml;
	using Border = ArtOfTest.WebAii.Controls.Xaml.Wpf.Border;
	using Grid = ArtOfTest.WebAii.Controls.Xaml.Wpf.Grid;
	using Rectangle = ArtOfTest.WebAii.Controls.Xaml.Wpf.Rectangle;
	using ContentControl = ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentControl;
	using Visibility = ArtOfTest.WebAii.Silverlight.UI.Visibility;
	using SolidColorBrush = ArtOfTest.WebAii.Controls.Xaml.Wpf.SolidColorBrush;

	/// <summary>
	///<inheritdoc/>
	/// </summary>
	public class RadRibbonBackstageItem : ContentControl, IRadRibbonBackstageItem
	{
		/// <summary>
		/// Static descriptors shared by every instance. Each is typed bool, so every getter below
		/// unboxes its GetProperty result with a bool cast.
		/// </summary>
		static AutomationProperty isSelectedProperty = new AutomationProperty("IsSelected", typeof(bool));
		static AutomationProperty isFocusedProperty = new AutomationProperty("IsFocused", typeof(bool));
		static AutomationProperty isSelectableProperty = new AutomationProperty("IsSelectable", typeof(bool));
		/// <summary>
		///<inheritdoc/>
		/// </summary>
		public RadRibbonBackstageItem()
		{
		}
		/// <summary>
		///<inheritdoc/>
		/// </summary>
		public ArtOfTest.WebAii.Controls.Xaml.IColor SelectedVisualStateColor
		{
			get
			{			
				// This is a two-step search: first the grid named SelectedVisualState, then a
				// Rectangle inside it. The as cast gives null for any fill that is not a
				// SolidColorBrush, such as a gradient brush.
				SolidColorBrush backgroundBrush = this.Find.ByName<Grid>("SelectedVisualState").Find.ByType<Rectangle>().Fill as SolidColorBrush;
				if (backgroundBrush != null)
				{
					return backgroundBrush.Color;
				}
				else
				{
					// A non-solid fill gives null instead of a color.
					return null;
				}
			}
			
		}
		
		/// <summary>
		///<inheritdoc/>
		/// </summary>
		public double SelectedVisualStateOpacity
		{
			get
			{			
				// Uses the same Grid-then-Rectangle path as SelectedVisualStateColor, so color,
				// opacity and visibility all describe one element.
				return this.Find.ByName<Grid>("SelectedVisualState").Find.ByType<Rectangle>().Opacity;
			}
			
		}
		
		/// <summary>
		///<inheritdoc/>
		/// </summary>
		public Visibility SelectedVisualStateVisibility
		{
			get
			{			
				return this.Find.ByName<Grid>("SelectedVisualState").Find.ByType<Rectangle>().Visibility;
			}
			
		}
		
		/// <summary>
		///<inheritdoc/>
		/// </summary>
		public ArtOfTest.WebAii.Controls.Xaml.IColor OuterBorderColor
		{
			get
			{			
				// Reads the Background of the border named OuterBorder. As above, a non-solid
				// background leads to the null branch.
				SolidColorBrush backgroundBrush = this.Find.ByName<Border>("OuterBorder").Background as SolidColorBrush;
				if (backgroundBrush != null)
				{
					return backgroundBrush.Color;
				}
				else
				{
					return null;
				}
			}
			
		}
		
		/// <summary>
		///<inheritdoc/>
		/// </summary>
		public double OuterBorderOpacity
		{
			get
			{			
				return this.Find.ByName<Border>("OuterBorder").Opacity;
			}
			
		}
		
		/// <summary>
		///<inheritdoc/>
		/// </summary>
		public Visibility OuterBorderVisibility
		{
			get
			{			
				return this.Find.ByName<Border>("OuterBorder").Visibility;
			}
			
		}
		
		/// <summary>
		///<inheritdoc/>
		/// </summary>
		public bool IsSelected
		{
			get
			{
				return (bool)this.GetProperty(isSelectedProperty);
			}
			set
			{
				// Writes the value back to the running control through the same descriptor.
				// IsFocused and IsSelectable below have no setter, so they are read-only here.
				this.SetProperty(isSelectedProperty, value);
			}
		}
		
		/// <summary>
		///<inheritdoc/>
		/// </summary>
		public bool IsFocused
		{
			get
			{
				return (bool)this.GetProperty(isFocusedProperty);
			}
		}
		
		/// <summary>
		///<inheritdoc/>
		/// </summary>
		public bool IsSelectable
		{
			get
			{
				return (bool)this.GetProperty(isSelectableProperty);
			}
		}
	}
}
