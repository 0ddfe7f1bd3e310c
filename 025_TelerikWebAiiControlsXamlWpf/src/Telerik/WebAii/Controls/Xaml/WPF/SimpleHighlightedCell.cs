/*
 * Wraps a highlighted cell element for WPF UI automation. Its text comes from a TextBlock located
 * beneath it, and selection is done with a simulated user click.
 */
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;

namespace Telerik.WebAii.Controls.Xaml.WPF
{
	public class SimpleHighlightedCell : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control, ISimpleHighlightedCell
	{
		#region [ Properties ]

		#region [ AutomationProperties Values Cache ]
		#region [ Cell Text ] 

		private static AutomationProperty cellText =
				new AutomationProperty("CellText", typeof(string));
		#endregion 
		#endregion 

		#endregion 

		#region [ Methods ]

		/// <summary>
		/// Forwards the automation reference to the base control unchanged.
		/// </summary>
		public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
		{
			base.AssignReference(reference);
		}

		public string CellText
		{
			get
			{
// Searches under this cell for a TextBlock and returns its text, or an empty string when that text
// is null.
string returnValue = this.Find.ByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock>().Text; 
if (returnValue != null) return returnValue;
else return string.Empty;

			}
			

		}


		/// <summary>
		/// Selects the cell by clicking it through the user-input API.
		/// </summary>
		public void Select()
		{
			if (this != null) this.User.Click();
		}

		#endregion

		#region Constructors

		public SimpleHighlightedCell() : base() { }


		#endregion

	}
}
