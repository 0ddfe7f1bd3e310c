/*
 * Lets tests read a ribbon button's size, caption rows, layout minima and collapse settings. It
 * also reports color, opacity and visibility for three named background borders:
 * ButtonBackgroundDecorator, ButtonBackgroundPressed and ButtonBackgroundHover. Values come by two
 * routes. Some are automation properties, read by name and turned into strings. The others are
 * template parts, looked up in the visual tree each time a getter runs. Color getters return null
 * when a border's Background is not a SolidColorBrush. Text getters return an empty string when
 * their text block is absent. The nested CollapseThreshold enum gives the type used to read the
 * two collapse properties.
 */
namespace Telerik.WebAii.Controls.Xaml.Wpf
{
	using ArtOfTest.WebAii.Controls.Xaml.Wpf;
	using ArtOfTest.WebAii.Silverlight;
	using ArtOfTest.WebAii.Silverlight.UI;
	using Telerik.WebAii.Controls.Xaml;
	using Border = ArtOfTest.WebAii.Controls.Xaml.Wpf.Border;
	using TextBlock = ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock;
	using Visibility = ArtOfTest.WebAii.Silverlight.UI.Visibility;
	using SolidColorBrush = ArtOfTest.WebAii.Controls.Xaml.Wpf.SolidColorBrush;

	/// <summary>
	///<inheritdoc/>
	/// </summary>
	public class RadRibbonButton : RadButton, IRadRIbbonViewButton
	{
		/// <summary>
		///<inheritdoc cref="RadRibbonButton"/>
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
		/// Static descriptor for the control's CurrentSize property. It is declared as string, but
		/// the getter still passes the result through ToString.
		/// </summary>
		static AutomationProperty currentSizeProperty = new AutomationProperty("CurrentSize", typeof(string));
		/// <summary>
		///<inheritdoc/>
		/// </summary>
		public RadRibbonButton()
		{
		}
		/// <summary>
		///<inheritdoc/>
		/// </summary>
		public string CurrentSize
		{
			get
			{
				// ToString makes the reported size plain text, so callers compare sizes as
				// strings.
				return this.GetProperty(currentSizeProperty).ToString();
			}
			
		}
		
		/// <summary>
		///<inheritdoc/>
		/// </summary>
		public string Text1
		{
			get
			{			
				// Looks up the part named textRow1. If it is missing, the getter returns an empty
				// string rather than null, so callers can compare text without a null check.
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
				// Same pattern for the part named textRow2.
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
		public string HorizontalAlignment
		{
			get
			{				
				// This string property has the same name as the inherited member and so hides it.
				// base is needed to reach the original value; a plain HorizontalAlignment here
				// would call this getter again and recurse without end.
				return base.HorizontalAlignment.ToString();
			}
			
		}
		
		/// <summary>
		///<inheritdoc/>
		/// </summary>
		public double MinHeight
		{
			get
			{				
				// base is required for the same reason: MinHeight here would re-enter this getter.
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
				// Same as MinHeight: base avoids recursing into this getter.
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
				// Builds a new descriptor on each call, typed with the nested CollapseThreshold
				// enum, whose members are Never 0, WhenGroupIsMedium 1 and WhenGroupIsSmall 2. The
				// value read is handed back through ToString.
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
				// Same per-call descriptor pattern as CollapseToMedium, for the CollapseToSmall
				// property.
				return this.GetProperty(new AutomationProperty("CollapseToSmall", typeof(CollapseThreshold))).ToString();
			}
			
		}
		
		/// <summary>
		///<inheritdoc/>
		/// </summary>
		public ArtOfTest.WebAii.Controls.Xaml.IColor BackgroundDecoratorColor
		{
			get
			{			
				// Reads the Background of the border named ButtonBackgroundDecorator. A non-solid
				// brush makes the as cast yield null, which the else branch returns.
				SolidColorBrush backgroundBrush = this.Find.ByName<Border>("ButtonBackgroundDecorator").Background as SolidColorBrush;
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
				return this.Find.ByName<Border>("ButtonBackgroundDecorator").Opacity;
			}
			
		}
		
		/// <summary>
		///<inheritdoc/>
		/// </summary>
		public Visibility BackgroundDecoratorVisibility
		{
			get
			{			
				return this.Find.ByName<Border>("ButtonBackgroundDecorator").Visibility;
			}
			
		}
		
		/// <summary>
		///<inheritdoc/>
		/// </summary>
		public ArtOfTest.WebAii.Controls.Xaml.IColor BackgroundPressedColor
		{
			get
			{			
				// Pressed-state border, ButtonBackgroundPressed. The same null rule applies to
				// non-solid backgrounds.
				SolidColorBrush backgroundBrush = this.Find.ByName<Border>("ButtonBackgroundPressed").Background as SolidColorBrush;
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
				return this.Find.ByName<Border>("ButtonBackgroundPressed").Opacity;
			}
			
		}
		
		/// <summary>
		///<inheritdoc/>
		/// </summary>
		public Visibility BackgroundPressedVisibility
		{
			get
			{			
				return this.Find.ByName<Border>("ButtonBackgroundPressed").Visibility;
			}
			
		}
		
		/// <summary>
		///<inheritdoc/>
		/// </summary>
		public ArtOfTest.WebAii.Controls.Xaml.IColor BackgroundHoverColor
		{
			get
			{			
				// Hover-state border, ButtonBackgroundHover. Each of the three borders has a
				// color, an opacity and a visibility getter, and each getter searches for its
				// border afresh.
				SolidColorBrush backgroundBrush = this.Find.ByName<Border>("ButtonBackgroundHover").Background as SolidColorBrush;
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
				return this.Find.ByName<Border>("ButtonBackgroundHover").Opacity;
			}
			
		}
		
		/// <summary>
		///<inheritdoc/>
		/// </summary>
		public Visibility BackgroundHoverVisibility
		{
			get
			{			
				return this.Find.ByName<Border>("ButtonBackgroundHover").Visibility;
			}
			
		}
		
	}
}
