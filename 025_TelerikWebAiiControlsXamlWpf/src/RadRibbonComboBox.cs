/*
 * Lets tests inspect a ribbon combo box: its items, its editable text, and the color, opacity and
 * visibility of named template parts. Two borders, Chrome and ChromeCheck, describe the toggle
 * button. Three borders inside the text box named PART_EditableTextBox describe text box states:
 * DisabledVisualElement, FocusVisualElement and ValidationErrorElement. Every getter searches the
 * visual tree again when called. The nested getters repeat the text box lookup before finding
 * their border. Color getters return null when the brush is not a SolidColorBrush.
 */
namespace Telerik.WebAii.Controls.Xaml.Wpf
{
	using System.Collections.Generic;
	using ArtOfTest.WebAii.Controls.Xaml.Wpf;
	using ArtOfTest.WebAii.Silverlight;
	using ArtOfTest.WebAii.Silverlight.UI;
	using Telerik.WebAii.Controls.Xaml;
	using Border = ArtOfTest.WebAii.Controls.Xaml.Wpf.Border;
	using TextBox = ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBox;
	using Visibility = ArtOfTest.WebAii.Silverlight.UI.Visibility;
	using SolidColorBrush = ArtOfTest.WebAii.Controls.Xaml.Wpf.SolidColorBrush;

	/// <summary>
	///<inheritdoc/>
	/// </summary>
	public class RadRibbonComboBox : RadComboBox, IRadRibbonComboBox
	{
		IList<IRadRibbonComboBoxItem> comboboxitems;
		
		/// <summary>
		///<inheritdoc/>
		/// </summary>
		public RadRibbonComboBox()
		{
		}
		/// <summary>
		///<inheritdoc/>
		/// </summary>
		public IList<IRadRibbonComboBoxItem> RadRibbonComboBoxItems
		{
			get
			{
				// Gathers every element in the tree below this control that implements
				// IRadRibbonComboBoxItem. The search runs on each call, so the list reflects the
				// tree at that moment.
				return this.Find.AllByType<IRadRibbonComboBoxItem>();
			}
		}
		
		/// <summary>
		///<inheritdoc/>
		/// </summary>
		public double MinHeight
		{
			get
			{				
				// This property hides the inherited MinHeight, so base is needed; MinHeight alone
				// would call this getter again.
				return base.MinHeight;
			}
			
		}
		
		/// <summary>
		///<inheritdoc/>
		/// </summary>
		public string Text
		{
			get
			{			
				// The text comes from the editable text box part. If that part is not found, the
				// getter returns an empty string instead of null.
				TextBox text = this.Find.ByName<TextBox>("PART_EditableTextBox");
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
		public ArtOfTest.WebAii.Controls.Xaml.IColor ToggleButtonBackgroundColor
		{
			get
			{			
				// Reads the Background of the Chrome border. A non-solid brush gives null.
				SolidColorBrush backgroundBrush = this.Find.ByName<Border>("Chrome").Background as SolidColorBrush;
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
		public double ToggleButtonBackgroundOpacity
		{
			get
			{			
				return this.Find.ByName<Border>("Chrome").Opacity;
			}
			
		}
		
		/// <summary>
		///<inheritdoc/>
		/// </summary>
		public Visibility ToggleButtonBackgroundVisibility
		{
			get
			{			
				return this.Find.ByName<Border>("Chrome").Visibility;
			}
			
		}
		
		/// <summary>
		///<inheritdoc/>
		/// </summary>
		public ArtOfTest.WebAii.Controls.Xaml.IColor ToggleButtonCheckedColor
		{
			get
			{			
				// Reads the ChromeCheck border, following the same color, opacity and visibility
				// pattern as Chrome.
				SolidColorBrush backgroundBrush = this.Find.ByName<Border>("ChromeCheck").Background as SolidColorBrush;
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
		public double ToggleButtonCheckedOpacity
		{
			get
			{			
				return this.Find.ByName<Border>("ChromeCheck").Opacity;
			}
			
		}
		
		/// <summary>
		///<inheritdoc/>
		/// </summary>
		public Visibility ToggleButtonCheckedVisibility
		{
			get
			{			
				return this.Find.ByName<Border>("ChromeCheck").Visibility;
			}
			
		}
		
		/// <summary>
		///<inheritdoc/>
		/// </summary>
		public ArtOfTest.WebAii.Controls.Xaml.IColor TextBoxPartDisabledVisualElementColor
		{
			get
			{			
				// This is a two-step lookup scoped to the text box. Only a DisabledVisualElement
				// border inside PART_EditableTextBox can match, not one elsewhere in the combo
				// box.
				SolidColorBrush backgroundBrush = (this.Find.ByName<TextBox>("PART_EditableTextBox")).Find.ByName<Border>("DisabledVisualElement").Background as SolidColorBrush;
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
		public double TextBoxPartDisabledVisualElementOpacity
		{
			get
			{			
				return (this.Find.ByName<TextBox>("PART_EditableTextBox")).Find.ByName<Border>("DisabledVisualElement").Opacity;
			}
			
		}
		
		/// <summary>
		///<inheritdoc/>
		/// </summary>
		public Visibility TextBoxPartDisabledVisualElementVisibility
		{
			get
			{			
				return (this.Find.ByName<TextBox>("PART_EditableTextBox")).Find.ByName<Border>("DisabledVisualElement").Visibility;
			}
			
		}
		
		/// <summary>
		///<inheritdoc/>
		/// </summary>
		public ArtOfTest.WebAii.Controls.Xaml.IColor TextBoxPartFocusVisualElementColor
		{
			get
			{			
				// Reads BorderBrush, not Background as the Chrome and disabled getters do. A
				// non-solid border brush gives null.
				SolidColorBrush backgroundBrush = (this.Find.ByName<TextBox>("PART_EditableTextBox")).Find.ByName<Border>("FocusVisualElement").BorderBrush as SolidColorBrush;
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
		public double TextBoxPartFocusVisualElementOpacity
		{
			get
			{			
				return (this.Find.ByName<TextBox>("PART_EditableTextBox")).Find.ByName<Border>("FocusVisualElement").Opacity;
			}
			
		}
		
		/// <summary>
		///<inheritdoc/>
		/// </summary>
		public Visibility TextBoxPartFocusVisualElementVisibility
		{
			get
			{			
				return (this.Find.ByName<TextBox>("PART_EditableTextBox")).Find.ByName<Border>("FocusVisualElement").Visibility;
			}
			
		}
		
		/// <summary>
		///<inheritdoc/>
		/// </summary>
		public ArtOfTest.WebAii.Controls.Xaml.IColor TextBoxPartValidationErrorElementColor
		{
			get
			{			
				// The validation error color is also taken from BorderBrush, from the
				// ValidationErrorElement border inside the text box.
				SolidColorBrush backgroundBrush = (this.Find.ByName<TextBox>("PART_EditableTextBox")).Find.ByName<Border>("ValidationErrorElement").BorderBrush as SolidColorBrush;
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
		public double TextBoxPartValidationErrorElementOpacity
		{
			get
			{			
				return (this.Find.ByName<TextBox>("PART_EditableTextBox")).Find.ByName<Border>("ValidationErrorElement").Opacity;
			}
			
		}
		
		/// <summary>
		///<inheritdoc/>
		/// </summary>
		public Visibility TextBoxPartValidationErrorElementVisibility
		{
			get
			{			
				// Each call searches for both the text box and the border again, so the result
				// follows the control's current state.
				return (this.Find.ByName<TextBox>("PART_EditableTextBox")).Find.ByName<Border>("ValidationErrorElement").Visibility;
			}
			
		}
		
	}
}
