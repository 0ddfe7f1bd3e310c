/*
 * Recorded action that clicks a ribbon bar application tab. It is built from the tab element and
 * that tab's text. The text only feeds the Description and the data-driven TabText property.
 * Execute and the generated code both reach the tab through the element registered under the
 * RibbonBarApplicationTab control name, and both click it.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.RibbonBar
{
	[Serializable]
	[DataContract(Name = "RibbonBarApplicationTabClickActionDescriptor",
		   Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadRibbonBar")]
	public class RibbonBarApplicationTabClickActionDescriptor : RadControlAction
	{
		/// <summary>
		/// Tab caption captured at record time. It is only displayed and is never used to find the
		/// tab.
		/// </summary>
		string text;
		public RibbonBarApplicationTabClickActionDescriptor(
			Element tabElement,
			string tabText)
			: base("RibbonBarApplicationTab", tabElement)
		{
			// Registering the control name against the application tab wrapper type tells
			// generated code which wrapper to use for this element.
			this.text = tabText;
			TargetsCustomControlTypes.Add(ControlName,
				 typeof(RadRibbonBarApplicationTab));
		}

		/// <summary>
		/// Leaves text null and registers no custom control type. State then comes only from the
		/// property setters.
		/// </summary>
		public RibbonBarApplicationTabClickActionDescriptor()
		{ }

		#region Properties

		[DataDriven]
		[Category("Behavior")]
		[ReadOnly(true)]
		[Description("The text of the tab.")]
		[DataMember(Name="TabText")]
		public string TabText
		{
			get { return text; }
			set 
			{
				text = value;
				OnPropertyChanged("TabText");
			}
		}
		#endregion

		/// <summary>
		/// Replay ignores TabText. The click lands on whatever element ControlElement resolves to.
		/// </summary>
		public override void Execute(Browser browser)
		{
			// Get the control element
			RadRibbonBarApplicationTab headerElement = ControlElement.As<RadRibbonBarApplicationTab>();
			headerElement.Click();
		}

		protected override string Description
		{
			get
			{
				// A tab text of "File" gives "'File' click action.". A null text formats as empty
				// and gives "'' click action.".
				return string.Format("'{0}' click action.", TabText);
			}
		}

		public override void ToCode()
		{
			base.ToCode();
			// The generated name matches the one registered for this application tab, and the
			// wrapper type here is RadRibbonBarApplicationTab.
			InvokeMethod("RibbonBarApplicationTab",
				typeof(RadRibbonBarApplicationTab), true,
				"Click");
		}

	}
}
