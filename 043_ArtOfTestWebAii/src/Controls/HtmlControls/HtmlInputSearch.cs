/*
 * Declares a search input by deriving from HtmlInputText and overriding just ValidationType, which
 * returns InputElementType.Search; text reading and writing come unchanged from the base class.
 */
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;

namespace ArtOfTest.WebAii.Controls.HtmlControls
{
	/// <summary>
	/// An INPUT of type SEARCH
	/// </summary>
	public class HtmlInputSearch : HtmlInputText
	{
		#region Constructors
		public HtmlInputSearch( Element element) : base(element ) { }
		public HtmlInputSearch() :base() { }
		protected override InputElementType ValidationType { get { return InputElementType.Search; } }
		#endregion
	}
}
