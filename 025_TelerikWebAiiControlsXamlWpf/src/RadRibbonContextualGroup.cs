/*
 * Wraps a ribbon contextual group for test automation. It has four read-write properties: two
 * bools, IsActive and SelectFirstTabOnActivation, and two strings, Header and GroupName. Each
 * getter and setter goes through GetProperty or SetProperty with a static descriptor. Values are
 * therefore read from, and written to, the running control; no fields are kept here.
 */
namespace Telerik.WebAii.Controls.Xaml.Wpf
{
	using ArtOfTest.WebAii.Silverlight;
	using ArtOfTest.WebAii.Controls.Xaml;
	using Telerik.WebAii.Controls.Xaml;
	using ArtOfTest.WebAii.Silverlight.UI;

	/// <summary>
	///<inheritdoc/>
	/// </summary>
	public class RadRibbonContextualGroup : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control
	{
		/// <summary>
		/// Descriptors shared by all instances. The type given here matches the cast used in each
		/// getter: bool for the first two, string for the last two.
		/// </summary>
		static AutomationProperty isActiveProperty = new AutomationProperty("IsActive", typeof(bool));
		static AutomationProperty selectFirstTabOnActivationProperty = new AutomationProperty("SelectFirstTabOnActivation", typeof(bool));
		static AutomationProperty headerProperty = new AutomationProperty("Header", typeof(string));
		static AutomationProperty groupNameProperty = new AutomationProperty("GroupName", typeof(string));
		
		/// <summary>
		///<inheritdoc/>
		/// </summary>
		public RadRibbonContextualGroup()
		{
		}
		
		///<inheritdoc/>
		public override string XamlTag
		{
			get
			{
				// A mixed-case tag, unlike the lower-case one in RadRibbonComboBoxItem.
				return "RadRibbonContextualGroup";
			}
		}	
		
		/// <summary>
		///< Property IsActive. />
		/// </summary>
		public bool IsActive
		{
			get
			{
				return (bool)this.GetProperty(isActiveProperty);
			}
			set
			{
				// Setting IsActive writes straight through to the live control; the next get reads
				// it back from there.
				this.SetProperty(isActiveProperty, value);
			}
		}
		/// <summary>
		///< Property SelectFirstTabOnActivation. />
		/// </summary>
		public bool SelectFirstTabOnActivation
		{
			get
			{
				return (bool)this.GetProperty(selectFirstTabOnActivationProperty);
			}
			set
			{
				this.SetProperty(selectFirstTabOnActivationProperty, value);
			}
		}
		/// <summary>
		///< Property Header. />
		/// </summary>
		public string Header
		{
			get
			{
				// The string cast lets a null value through unchanged.
				return (string)this.GetProperty(headerProperty);
			}
			set
			{
				this.SetProperty(headerProperty, value);
			}
		}
		/// <summary>
		///< Property GroupName. />
		/// </summary>
		public string GroupName
		{
			get
			{
				return (string)this.GetProperty(groupNameProperty);
			}
			set
			{
				this.SetProperty(groupNameProperty, value);
			}
		}
	}
}
