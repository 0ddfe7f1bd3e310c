/*
 * Declares a range input. It inherits Min, Max, Step and the bounds-checked StepUp and StepDown
 * from HtmlInputNumber and changes only ValidationType to Range.
 */
using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;

namespace ArtOfTest.WebAii.Controls.HtmlControls
{
	/// <summary>
	/// An INPUT of type RANGE
	/// </summary>
	public class HtmlInputRange : HtmlInputNumber
	{
		#region Constructors
		public HtmlInputRange( Element element) : base(element ) { }
		public HtmlInputRange() :base() { }
		protected override InputElementType ValidationType { get { return InputElementType.Range; } }
		#endregion
	}
}
