/*
 * Wraps a cell element for WPF UI automation. Its text is read from a TextBlock found beneath it,
 * and selecting it sends a user click to the element.
 */
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;

namespace Telerik.WebAii.Controls.Xaml.WPF
{
	public class SimpleCell : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control, ISimpleCell
	{
		#region [ Properties ]

		#region [ AutomationProperties Values Cache ]
		#region [ SimpleCell Text ] 

		private static AutomationProperty cellText =
				new AutomationProperty("CellText", typeof(string));
		#endregion
		#region [ DataContext ] 
		private static AutomationProperty dataContext =
			new AutomationProperty("DataContext", typeof(object));
		#endregion
		#endregion 

		#endregion 

		#region [ Methods ]

		/// <summary>
		/// Hands the automation reference to the base control and adds no behavior of its own.
		/// </summary>
		public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
		{
			base.AssignReference(reference);
		}

		public string CellText
		{
			get
			{
// Looks up a TextBlock under this cell and takes its text. A null Text comes back as an empty
// string.
string returnValue = this.Find.ByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock>().Text; 
if (returnValue != null) return returnValue;
else return string.Empty;

			}
			

		}


		/// <summary>
		/// Selects the cell by simulating a user mouse click on it.
		/// </summary>
		public void Select()
		{
			if (this != null) this.User.Click();
		}

		#endregion

		#region Constructors

		public SimpleCell() : base() { }


		#endregion

	}
}
