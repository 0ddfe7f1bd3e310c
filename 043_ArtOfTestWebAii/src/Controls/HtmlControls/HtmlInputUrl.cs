/*
 * Declares a URL input: HtmlInputText supplies all behaviour, and the only override makes
 * ValidationType return InputElementType.Url.
 */
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;

namespace ArtOfTest.WebAii.Controls.HtmlControls
{
	/// <summary>
	/// An INPUT of type URL
	/// </summary>
	public class HtmlInputUrl : HtmlInputText
	{
		#region Constructors
		public HtmlInputUrl( Element element) : base(element ) { }
		public HtmlInputUrl() :base() { }
		protected override InputElementType ValidationType { get { return InputElementType.Url; } }
		#endregion
	}
}
