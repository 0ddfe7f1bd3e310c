/*
 * Recorded click on a ribbon bar button. Callers supply either the button's full position, as
 * button, group and tab indices, or only the button index. These indices, together with the
 * QuickAccessEnabled flag, only shape the Description text. Execute and ToCode both reach the
 * button through the element registered under the RibbonBarButton control name and click it.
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
	[DataContract(Name = "RibbonBarButtonClickActionDescriptor",
		   Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadRibbonBar")]
	public class RibbonBarButtonClickActionDescriptor : RadControlAction
	{
		/// <summary>
		/// Position of the button within its group. It is displayed only and never used to locate
		/// the button.
		/// </summary>
		private int index;
		private int tabIndex;
		private int groupIndex;
		/// <summary>
		/// Selects which Description format is used. No constructor sets this flag, so the quick
		/// access wording appears only after QuickAccessEnabled is assigned.
		/// </summary>
		private bool isEnabledQA;

		/// <summary>
		/// Parameter order puts groupIndex before tabIndex, which is the reverse of the order
		/// Description prints them in.
		/// </summary>
		public RibbonBarButtonClickActionDescriptor(Element button, int index, int groupIndex, int tabIndex)
			: base("RibbonBarButton", button)
		{
            this.index = index;
			this.tabIndex = tabIndex;
			this.groupIndex = groupIndex;
			TargetsCustomControlTypes.Add(ControlName,
				 typeof(RadRibbonBarButton));
		}

		/// <summary>
		/// Leaves tabIndex and groupIndex at 0 and the quick access flag false.
		/// </summary>
		public RibbonBarButtonClickActionDescriptor(Element button, int index)
			: base("RibbonBarButton", button)
		{
			this.index = index;
			TargetsCustomControlTypes.Add(ControlName,
					 typeof(RadRibbonBarButton));
		}


		/// <summary>
		/// Leaves every field at its default and registers no custom control type.
		/// </summary>
		public RibbonBarButtonClickActionDescriptor()
		{ }
		#region Properties

		[DataDriven]
		[Category("Behavior")]
		[Description("The index of the parent tab")]
		[DataMember(Name="TabIndex")]
		public int TabIndex
		{
			get { return tabIndex; }
			set 
			{
				tabIndex = value;
				OnPropertyChanged("TabIndex");
			}
		}

		[DataDriven]
		[Category("Behavior")]
		[Description("The index of the parent group")]
		[DataMember(Name="GroupIndex")]
		public int GroupIndex
		{
			get { return groupIndex; }
			set 
			{
				groupIndex = value;
				OnPropertyChanged("GroupIndex");
			}
		}
		[Category("Behavior")]
		[Description("The index of the toolbar button: available for vizualization only")]
		[DataDriven]
		[DataMember(Name="ButtonIndex")]
		public int ButtonIndex
		{
			get { return index; }
			set 
			{
                index = value;
				OnPropertyChanged("ButtonIndex");
			}
		}

		/// <summary>
		/// Hidden from the property grid by Browsable(false) but still a data member.
		/// RefreshProperties.All makes a property grid re-read all properties after this one
		/// changes.
		/// </summary>
		[Category("Behavior")]
		[Browsable(false)]
		[RefreshProperties(RefreshProperties.All)]
		[Description("Get whether the button has quick access enabled")]
		[DataMember]
		public bool QuickAccessEnabled
		{

			get
			{
				return isEnabledQA;
			}
			set
			{
                isEnabledQA = value;
				OnPropertyChanged("QuickAccessEnabled");
			}

		}


		#endregion

		/// <summary>
		/// The indices play no part in replay. The button is found only through ControlElement.
		/// </summary>
		public override void Execute(Browser browser)
		{
			// Get the control element
			RadRibbonBarButton control = ControlElement.As<RadRibbonBarButton>();
			control.Click();
		}

		protected override string Description
		{
			get
			{
				// Tab 1, group 2, button 3 without quick access gives "tab'1'-> group'2' ->
				// button'3' click action". With quick access and button 3 it gives "quick access
				// button'3' click action".
				if (QuickAccessEnabled)
					return string.Format("quick access button'{0}' click action", ButtonIndex);
				else
					return string.Format("tab'{0}'-> group'{1}' -> button'{2}' click action", TabIndex,GroupIndex,ButtonIndex);
			}
		}

		public override void ToCode()
		{
			base.ToCode();

			// Uses the same RibbonBarButton name registered in the constructors and emits a Click
			// call on the button wrapper, mirroring Execute.
			InvokeMethod("RibbonBarButton",
				typeof(RadRibbonBarButton), true,
				"Click");
		}

	}
}
