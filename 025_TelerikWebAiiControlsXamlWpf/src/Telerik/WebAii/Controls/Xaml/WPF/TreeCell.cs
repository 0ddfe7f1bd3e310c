/*
 * Wraps a tree cell element for WPF UI automation. Its text is read from a TextBlock found beneath
 * it, and selecting it sends a user click.
 */
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;

namespace Telerik.WebAii.Controls.Xaml.WPF
{
	public class TreeCell : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control, ITreeCell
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
		/// Forwards the automation reference to the base control with no added behavior.
		/// </summary>
		public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
		{
			base.AssignReference(reference);
		}

		public string CellText
		{
			get
			{
// Finds a TextBlock inside the cell and returns its text. If that text is null, an empty string is
// returned instead.
string returnValue = this.Find.ByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock>().Text; 
if (returnValue != null) return returnValue;
else return string.Empty;

			}
			

		}


		/// <summary>
		/// Selects the cell by sending a simulated user click to it.
		/// </summary>
		public void Select()
		{
			this.User.Click();
		}

		#endregion

		#region Constructors

		public TreeCell() : base() { }

		#endregion

	}
}
