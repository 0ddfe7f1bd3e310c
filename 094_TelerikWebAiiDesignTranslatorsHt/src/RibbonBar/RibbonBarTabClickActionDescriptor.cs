/*
 * Recorded click on an ordinary ribbon bar tab. It stores the tab text for display and registers
 * the element under the RibbonBarTab control name with the tab wrapper type. Execute and ToCode
 * both click that registered element, so the text does not affect replay.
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
	[DataContract(Name = "RibbonBarTabClickActionDescriptor",
		   Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadRibbonBar")]
	public class RibbonBarTabClickActionDescriptor : RadControlAction
	{
		/// <summary>
		/// Caption of the tab at record time. It appears only in Description and TabText.
		/// </summary>
		string text;
		public RibbonBarTabClickActionDescriptor(
			Element tabElement,
			string tabText)
			: base("RibbonBarTab", tabElement)
		{
			this.text = tabText;
			TargetsCustomControlTypes.Add(ControlName,
				 typeof(RadRibbonBarTab));
		}

		/// <summary>
		/// Leaves text null and registers no custom control type.
		/// </summary>
		public RibbonBarTabClickActionDescriptor()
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

		public override void Execute(Browser browser)
		{
			// Get the control element
			RadRibbonBarTab headerElement = ControlElement.As<RadRibbonBarTab>();
			// The click goes to the element resolved from ControlElement, whatever text it shows
			// now.
			headerElement.Click();
		}

		protected override string Description
		{
			get
			{
				// A tab text of "Home" gives "'Home' click action.". A null text gives "'' click
				// action.".
				return string.Format("'{0}' click action.", TabText);
			}
		}

		public override void ToCode()
		{
			base.ToCode();
			// The name must match the RibbonBarTab name given to the base constructor so the
			// emitted Click targets the registered tab.
			InvokeMethod("RibbonBarTab",
				typeof(RadRibbonBarTab), true,
				"Click");
		}

	}
}
