/*
 * Wraps a task element for automation. Its progress is read from a progress presenter found inside
 * it, and its title from a TextBlock found inside it.
 */
using System;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;

namespace Telerik.WebAii.Controls.Xaml.WPF
{
	public class Task : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control, ITask
	{
		#region [ Methods ]

		/// <summary>
		/// Passes the reference through to the base control.
		/// </summary>
		public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
		{
			base.AssignReference(reference);
		}

		public double Progress
		{
			get
			{
// The progress value is taken from the nested presenter, not from this element itself.
IProgressPresenter progressPresenter = this.Find.ByType<IProgressPresenter>(); 
return progressPresenter.Progress;

			}
			

		}

		public string Title
		{
			get
			{
// Returns the found TextBlock's text, with null turned into an empty string.
string returnValue = this.Find.ByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock>().Text; 
if (returnValue != null) return returnValue;
else return string.Empty;

			}
			

		}

		#endregion

		#region Constructors

		public Task() : base() { }


		#endregion

	}
}
