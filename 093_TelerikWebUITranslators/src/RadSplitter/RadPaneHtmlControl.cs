using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;

using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadSplitter
{
	/// <summary>
	/// Wraps a pane of a splitter control.
	/// </summary>
	public class RadPaneHtmlControl : ArtOfTest.WebAii.Controls.HtmlControls.HtmlContainerControl
	{
		private FindParam locator;
		private string splitterId;
		private string paneId;

		/// <summary>
		/// Ctor for new Control
		/// </summary>
		public RadPaneHtmlControl()
		{
			InitializeLocator();
		}

		/// <summary>
		/// Ctor with existing element
		/// </summary>
		/// <param name="element"></param>
		public RadPaneHtmlControl(Element element)
			: base(element)
		{
			InitializeLocator();
		}

		public override FindParam Locator
		{
			get { return locator; }
		}

		public override string ClientSideLocator
		{
			get
			{
				// Client access goes through the splitter. Splitter "S1" and pane "P1" give
				// $find('S1').getPaneById('P1'). Both ids are set only in AssignElement.
				return string.Format("$find('{0}').getPaneById('{1}')", this.splitterId, this.paneId);
			}
		}

		/// <summary>
		/// Get the validated Id of the control (without any prefixes)
		/// </summary>
		public string PaneId
		{
			get {  return paneId; }
		}

		/// <summary>
		/// Get the pane width
		/// </summary>
		public int Width
		{
			get
			{
                string script = "get_width()";
                return this.CallMethod<int>(script);
			}
			set
			{
                string script = string.Format("set_width({0})", value);
				this.CallMethod<string>(script);
			}
		}

		/// <summary>
		/// Get the pane height
		/// </summary>
		public int Height
		{
			get
			{
                string script = "get_height()";
                return this.CallMethod<int>(script);
			}
			set
			{
                string script = string.Format("set_height({0})", value);
				this.CallMethod<string>(script);
			}
		}

		/// <summary>
		/// Assign an element to this control
		/// </summary>
		/// <param name="e"></param>
        public override void AssignElement(Element e)
		{
			base.AssignElement(e);
			// The ids are taken only when the element validates as a pane; otherwise the earlier
			// values stay.
			if (base.ValidateControl())
			{
				this.paneId = this.ID;
				// Needs an enclosing splitter wrapper, whose id the client-side locator is built
				// from.
				this.splitterId = this.Parent<RadSplitterHtmlControl>().SplitterId;
			}
		}
        
        public void Collapse()
        {
            string script = "Collapse()";
            this.CallMethod<string>(script);
        }

        public void Expand()
        {
            string script = "Expand()";
            this.CallMethod<string>(script);
        }

		/// <summary>
		/// Initialize Locator for the control
		/// </summary>
		private void InitializeLocator()
		{
			// Panes are located as table cells whose class matches pane. Both constructors call
			// this, so Locator is set from construction on.
			locator = new FindParam(new string[] { "class=~pane" });
			locator.TagName = HtmlTableCell.Tag;
		}
	}
}
