/*
 * Wraps an HTML source element, the child type that HtmlAudio.Sources and HtmlVideo.Sources
 * return. Src and Type read and write their attributes through getAttribute and setAttribute.
 */
using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;

namespace ArtOfTest.WebAii.Controls.HtmlControls
{
	/// <summary>
	/// Represents an HTML SOURCE element
	/// </summary>
	public class HtmlSource : HtmlControl 
	{
		#region Constructors
		public HtmlSource() : base() {}
		public HtmlSource(Element element) : base(element) { }
		
		public override void AssignElement(Element e)
		{
			base.AssignElement(e);
			 
			ValidateTag("source");
		}
		#endregion	
		
		#region Attributes
		
		public string Src
		{
			get
			{
				return GetValue<string>("getAttribute('src')");
			}
			set
			{
				// Changing src on a source child does not by itself reload the parent media
				// element; call the parent's Load afterwards.
				GetValue<string>(string.Format("setAttribute('src', '{0}')", value));
			}
		}
		public string Type
		{
			get
			{
				return GetValue<string>("getAttribute('type')");
			}
			set
			{
				GetValue<string>(string.Format("setAttribute('type', '{0}')", value));
			}
		}
		#endregion	
	}
}
