using System;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts
{
	/// <summary>
	/// Assert class for asserting HtmlAttributes
	/// </summary>
	public class AssertAttribute : BaseControlAssert<HtmlControl>
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		public AssertAttribute() : base() { }

		/// <summary>
		/// Initially the target
		/// </summary>
		/// <param name="control"></param>
		public AssertAttribute(HtmlControl control) : base(control) { }

		/// <summary>
		/// Null means the global setting is used; a value overrides it for each call on this
		/// instance.
		/// </summary>
		private bool? _throwOnFailure = null;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="control"></param>
		/// <param name="throwOnFailure"></param>
		public AssertAttribute(HtmlControl control, bool throwOnFailure): base(control) 
		{ 
			_throwOnFailure = throwOnFailure;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="throwOnFailure"></param>
		public AssertAttribute(bool throwOnFailure)
		{
			_throwOnFailure = throwOnFailure;
		}

		/// <summary>
		/// Asserts that the specified attribute's value equals the expected value.
		/// </summary>
		/// <param name="attributeName"></param>
		/// <param name="compare"></param>
		/// <param name="expectedValue"></param>
		/// <returns></returns>
		public bool Value(string attributeName, StringCompareType compare, string expectedValue)
		{
			bool? saveThrow = null;
			if (_throwOnFailure != null)
			{
				// save current value if been set
				saveThrow = Control.s_throwOnAssertFailed;
				Control.s_throwOnAssertFailed = (bool)_throwOnFailure;
			}

			try
			{
				iAttribute attr =GetAttribute(attributeName);
				if (attr == null) return false;
				return this.AssertString(expectedValue, attr.Value, compare, Control.s_throwOnAssertFailed);
			}
			finally
			{
				if (saveThrow != null) Control.s_throwOnAssertFailed = (bool)saveThrow;
			}
		}

		/// <summary>
		/// Asserts that the attribute exists on the target.
		/// </summary>
		/// <param name="attributeName"></param>
		/// <returns></returns>
		public bool Exists(string attributeName)
		{
			// The third and fourth arguments are the expected and actual text shown when the assert fails.
			return this.Assert(Target.BaseElement.GetAttribute(attributeName) != null,
				"Attribute '{0}' does not exist", attributeName, "<>", _throwOnFailure ?? Control.s_throwOnAssertFailed);
		}

		/// <summary>
		/// Asserts that the attribute does not exist on the target.
		/// </summary>
		/// <param name="attributeName"></param>
		/// <returns></returns>
		public bool ExistsNot(string attributeName)
		{
			return this.Assert(Target.BaseElement.GetAttribute(attributeName) == null,
				"Attribute '{0}' does exist", attributeName, "<>", _throwOnFailure ?? Control.s_throwOnAssertFailed);
		}

		internal bool? ThrowOnAssertFailed
		{
			get { return _throwOnFailure; }
			set { _throwOnFailure = value; }
		}

		private iAttribute GetAttribute(string name)
		{
			iAttribute result = Target.BaseElement.GetAttribute(name);
			// If the assert does not throw, the result may be null, and Value then returns false.
			this.Assert(result != null,
				string.Format("Attribute '{0}' does not exist on this element.", name), string.Format("Attribute '{0}' to exist",name), "Attribute not found.");

			// For Firefox inputs the attribute's value is replaced with the live "value" property,
			// so text typed into the box is checked.
			if (result != null && result.Name.Equals("value") &&
				Target.OwnerBrowser.BrowserType == BrowserType.FireFox && Target.BaseElement.ElementType == ElementType.Input)
			{
				result.Value = Target.GetValue<string>("value");
			}

			return result;
		}
	}
}
