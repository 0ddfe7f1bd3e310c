/*
 * Marks an enum field with a CSS property name, which AssertStyle.GetStyleLiteral reads by
 * reflection, and uses IsColor to tell it to normalise values as colours.
 */
using System;

namespace ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts
{
	[AttributeUsage(AttributeTargets.Field)]
		internal class CssStyleAttribute : Attribute
	{
		string _text;
		bool   _isColor;

		public CssStyleAttribute(string cssLiteral)
		{
			_text    = cssLiteral;
			_isColor = false;
		}

		public string CssLiteral
		{
			get
			{
				return _text;
			}
		}

		public bool IsColor
		{
			get
			{
				return _isColor;
			}
			set
			{
				_isColor = value;
			}
		}
	}
}
