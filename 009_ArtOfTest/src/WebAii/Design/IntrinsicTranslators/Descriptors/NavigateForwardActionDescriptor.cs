/*
 * Implements a recorded step that moves the browser forward one history entry. Execute calls
 * GoForward on the given browser at once. ToCode writes the description as a comment, then a call
 * to ActiveBrowser.GoForward(), into the generated test method.
 */
using ArtOfTest.WebAii.Core;
using System;
using System.CodeDom;
using System.Runtime.Serialization;
namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
	[Serializable]
	[DataContract(Namespace="http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0")]
	internal class NavigateForwardActionDescriptor : ArtOfTest.WebAii.Design.Extensibility.HtmlActionDescriptor
	{
		public NavigateForwardActionDescriptor()
		{
		}
		public override void Execute(Browser browser)
		{
			browser.GoForward();
		}
		public override void ToCode()
		{
			TestMethod.Statements.Add(new CodeCommentStatement(this.CustomOrFriendlyDescription));
			this.InvokeMethod("ActiveBrowser", "GoForward", this.GetProjectLanguage(), new object[0]);
		}
		public override string FriendlyDescription
		{
			get
			{
				// There are no placeholders, so Format returns the text unchanged.
				return string.Format("Navigate Forward", new object[0]);
			}
		}
		/// <summary>
		/// Returns true with no condition, the same as the back and stop steps.
		/// </summary>
		public override bool DontUseDomState
		{
			get
			{
				return true;
			}
		}
	}
}
