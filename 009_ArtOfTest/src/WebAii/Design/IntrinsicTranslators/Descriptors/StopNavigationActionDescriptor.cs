/*
 * Implements a recorded step that stops the browser's current navigation. Execute calls Stop on
 * the given browser at once. ToCode writes the description as a comment, then a call to
 * ActiveBrowser.Stop(), into the generated test method.
 */
using ArtOfTest.WebAii.Core;
using System;
using System.CodeDom;
using System.Runtime.Serialization;
namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
	[Serializable]
	[DataContract(Namespace="http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0")]
	internal class StopNavigationActionDescriptor : ArtOfTest.WebAii.Design.Extensibility.HtmlActionDescriptor
	{
		public StopNavigationActionDescriptor()
		{
		}
		public override void Execute(Browser browser)
		{
			browser.Stop();
		}
		public override void ToCode()
		{
			TestMethod.Statements.Add(new CodeCommentStatement(this.CustomOrFriendlyDescription));
			this.InvokeMethod("ActiveBrowser", "Stop", this.GetProjectLanguage(), new object[0]);
		}
		public override string FriendlyDescription
		{
			get
			{
				// There are no placeholders, so Format returns the text unchanged.
				return string.Format("Stop Browser Navigation", new object[0]);
			}
		}
		/// <summary>
		/// Returns true with no condition, the same as the back and forward steps.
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
