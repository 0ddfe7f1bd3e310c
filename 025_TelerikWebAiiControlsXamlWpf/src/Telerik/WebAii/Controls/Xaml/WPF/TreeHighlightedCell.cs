/*
 * Wraps a highlighted tree cell for WPF UI automation. Its displayed text comes from a TextBlock
 * beneath it, and selection is performed with a simulated user click.
 */
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;

namespace Telerik.WebAii.Controls.Xaml.WPF
{
	public class TreeHighlightedCell : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control, ITreeHighlightedCell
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
		/// Hands the reference to the base control unchanged.
		/// </summary>
		public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
		{
			base.AssignReference(reference);
		}

		public string CellText
		{
			get
			{
// Takes the text of a TextBlock found under this cell and maps a null value to an empty string.
string returnValue = this.Find.ByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock>().Text; 
if (returnValue != null) return returnValue;
else return string.Empty;

			}
			

		}


		/// <summary>
		/// Selects the cell by issuing a user click on it.
		/// </summary>
		public void Select()
		{
			if (this != null) this.User.Click();
		}

		#endregion

		#region Constructors

		public TreeHighlightedCell() : base() { }


		#endregion

	}
}
