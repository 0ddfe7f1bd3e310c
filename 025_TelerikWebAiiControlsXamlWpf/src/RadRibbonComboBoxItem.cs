/*
 * Ribbon combo box item that keeps all RadComboBoxItem behavior and only overrides the XAML tag it
 * reports.
 */
namespace Telerik.WebAii.Controls.Xaml.Wpf
{
	using ArtOfTest.WebAii.Controls.Xaml.Wpf;
	using ArtOfTest.WebAii.Silverlight;
	using ArtOfTest.WebAii.Silverlight.UI;
	using Telerik.WebAii.Controls.Xaml;

	/// <summary>
	///<inheritdoc/>
	/// </summary>
	public class RadRibbonComboBoxItem : RadComboBoxItem, IRadRibbonComboBoxItem
	{
		/// <summary>
		///<inheritdoc/>
		/// </summary>
		public RadRibbonComboBoxItem()
		{
		}
				
		///<inheritdoc/>
		public override string XamlTag
		{
			get
			{
				// The tag is returned all in lower case, unlike the mixed-case tag of
				// RadRibbonContextualGroup.
				return "radribboncomboboxitem";
			}
		}
	}
}
