/*
 * Lets tests read a ribbon drop-down button's current size, open state, two caption rows, layout
 * minima, collapse settings, popup and drop-down placement. It also reports color, opacity and
 * visibility for four named background borders: NormalVisual, PressedVisual, CheckedVisual and
 * MouseOverVisual. Automation-property values are returned as strings, and named parts are found
 * in the visual tree on every call. Color getters return null for non-solid backgrounds. Text
 * getters return an empty string when their text block is missing. Several properties hide an
 * inherited member of the same name and reach it through base.
 */
namespace Telerik.WebAii.Controls.Xaml.Wpf
{
	using ArtOfTest.WebAii.Controls.Xaml.Wpf;
	using ArtOfTest.WebAii.Silverlight;
	using ArtOfTest.WebAii.Silverlight.UI;
	using Telerik.WebAii.Controls.Xaml;
	using Border = ArtOfTest.WebAii.Controls.Xaml.Wpf.Border;
	using Popup = ArtOfTest.WebAii.Controls.Xaml.Wpf.Popup;
	using TextBlock = ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock;
	using Visibility = ArtOfTest.WebAii.Silverlight.UI.Visibility;
	using SolidColorBrush = ArtOfTest.WebAii.Controls.Xaml.Wpf.SolidColorBrush;

	/// <summary>
	///<inheritdoc/>
	/// </summary>
	public class RadRibbonDropDownButton : RadDropDownButton, IRadRibbonViewDropDownButton
	{
		/// <summary>
		///<inheritdoc cref="RadRibbonDropDownButton"/>
		/// </summary>
		public enum CollapseThreshold
		{
			/// <summary>
			///<inheritdoc/>
			/// </summary>
			Never = 0,
			/// <summary>
			///<inheritdoc/>
			/// </summary>
			WhenGroupIsMedium = 1,
			/// <summary>
			///<inheritdoc/>
			/// </summary>
			WhenGroupIsSmall = 2,
		}
		
		/// <summary>
		/// Private static descriptor for CurrentSize, shared by all instances.
		/// </summary>
		private static AutomationProperty CurrentSizeProperty = new AutomationProperty("CurrentSize", typeof(string));
		/// <summary>
		///<inheritdoc/>
		/// </summary>
		public RadRibbonDropDownButton()
		{
		}
		/// <summary>
		///<inheritdoc/>
		/// </summary>
		public string CurrentSize
		{
			get
			{
				// ToString gives callers the size as text, as in RadRibbonButton.
				return this.GetProperty(CurrentSizeProperty).ToString();
			}
		}
		
		/// <summary>
		///<inheritdoc/>
		/// </summary>
		public bool IsOpen
		{
			get
			{			
				// This property hides the inherited IsOpen. base is needed, since IsOpen alone
				// would call this getter and recurse.
				return base.IsOpen;
			}
			
		}
		
		/// <summary>
		///<inheritdoc/>
		/// </summary>
		public string Text1
		{
			get
			{			
				// Finds textRow1. A missing part maps to an empty string, not null.
				TextBlock text = this.Find.ByName<TextBlock>("textRow1");
				if (text == null)
				{
					return string.Empty;
				}
				return text.Text;
			}
			
		}
		
		/// <summary>
		///<inheritdoc/>
		/// </summary>
		public string Text2
		{
			get
			{			
				// Same for textRow2.
				TextBlock text = this.Find.ByName<TextBlock>("textRow2");
				if (text == null)
				{
					return string.Empty;
				}
				return text.Text;
			}
			
		}
		
		/// <summary>
		///<inheritdoc/>
		/// </summary>
		public ArtOfTest.WebAii.Controls.Xaml.IColor BackgroundDecoratorColor
		{
			get
			{			
				// The BackgroundDecorator getters read the border named NormalVisual.
				// RadRibbonButton uses ButtonBackgroundDecorator instead, though both classes
				// expose the same property names. A non-solid background gives null.
				SolidColorBrush backgroundBrush = this.Find.ByName<Border>("NormalVisual").Background as SolidColorBrush;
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
		public double BackgroundDecoratorOpacity
		{
			get
			{			
				return this.Find.ByName<Border>("NormalVisual").Opacity;
			}
			
		}
		
		/// <summary>
		///<inheritdoc/>
		/// </summary>
		public Visibility BackgroundDecoratorVisibility
		{
			get
			{			
				return this.Find.ByName<Border>("NormalVisual").Visibility;
			}
			
		}
		
		/// <summary>
		///<inheritdoc/>
		/// </summary>
		public ArtOfTest.WebAii.Controls.Xaml.IColor BackgroundPressedColor
		{
			get
			{			
				// The pressed state comes from the border named PressedVisual.
				SolidColorBrush backgroundBrush = this.Find.ByName<Border>("PressedVisual").Background as SolidColorBrush;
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
		public double BackgroundPressedOpacity
		{
			get
			{			
				return this.Find.ByName<Border>("PressedVisual").Opacity;
			}
			
		}
		
		/// <summary>
		///<inheritdoc/>
		/// </summary>
		public Visibility BackgroundPressedVisibility
		{
			get
			{			
				return this.Find.ByName<Border>("PressedVisual").Visibility;
			}
			
		}
		
		/// <summary>
		///<inheritdoc/>
		/// </summary>
		public ArtOfTest.WebAii.Controls.Xaml.IColor BackgroundCheckedColor
		{
			get
			{			
				// A checked-state group with no counterpart in RadRibbonButton. It reads the
				// border named CheckedVisual with the same null rule for non-solid brushes.
				SolidColorBrush backgroundBrush = this.Find.ByName<Border>("CheckedVisual").Background as SolidColorBrush;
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
		public double BackgroundCheckedOpacity
		{
			get
			{			
				return this.Find.ByName<Border>("CheckedVisual").Opacity;
			}
			
		}
		
		/// <summary>
		///<inheritdoc/>
		/// </summary>
		public Visibility BackgroundCheckedVisibility
		{
			get
			{			
				return this.Find.ByName<Border>("CheckedVisual").Visibility;
			}
			
		}
		
		/// <summary>
		///<inheritdoc/>
		/// </summary>
		public ArtOfTest.WebAii.Controls.Xaml.IColor BackgroundHoverColor
		{
			get
			{			
				// The hover getters read the border named MouseOverVisual.
				SolidColorBrush backgroundBrush = this.Find.ByName<Border>("MouseOverVisual").Background as SolidColorBrush;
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
		public double BackgroundHoverOpacity
		{
			get
			{			
				return this.Find.ByName<Border>("MouseOverVisual").Opacity;
			}
			
		}
		
		/// <summary>
		///<inheritdoc/>
		/// </summary>
		public Visibility BackgroundHoverVisibility
		{
			get
			{			
				return this.Find.ByName<Border>("MouseOverVisual").Visibility;
			}
			
		}
		
		/// <summary>
		///<inheritdoc/>
		/// </summary>
		public double MinHeight
		{
			get
			{				
				// base avoids recursion here, because this property hides the inherited MinHeight.
				return base.MinHeight;
			}
			
		}
		
		/// <summary>
		///<inheritdoc/>
		/// </summary>
		public double MinWidth
		{
			get
			{				
				// Same for MinWidth.
				return base.MinWidth;
			}
			
		}
		
		/// <summary>
		///<inheritdoc/>
		/// </summary>
		public string CollapseToMedium
		{
			get
			{
				// Builds a new descriptor on every call, typed with this class's own
				// CollapseThreshold enum, and returns the result through ToString. This enum is
				// separate from the identical one nested in RadRibbonButton.
				return this.GetProperty(new AutomationProperty("CollapseToMedium", typeof(CollapseThreshold))).ToString();
			}
			
		}
		
		/// <summary>
		///<inheritdoc/>
		/// </summary>
		public string CollapseToSmall
		{
			get
			{
				// Same per-call pattern for CollapseToSmall.
				return this.GetProperty(new AutomationProperty("CollapseToSmall", typeof(CollapseThreshold))).ToString();
			}
			
		}
		
		/// <summary>
		///<inheritdoc/>
		/// </summary>
		public ArtOfTest.WebAii.Controls.Xaml.IPopup DropDownPopup
		{
			get
			{				
				// Returns the Popup part named DropDownPopup as an IPopup. A fresh search runs on
				// every call.
				return this.Find.ByName<Popup>("DropDownPopup");
			}
			
		}
		
		/// <summary>
		///<inheritdoc/>
		/// </summary>
		public string DropDownButtonPosition
		{
			get
			{				
				// The inherited DropDownButtonPosition value is converted to its string form, in
				// line with the other string-typed settings here.
				return base.DropDownButtonPosition.ToString();
			}
			
		}
		
	}
}
