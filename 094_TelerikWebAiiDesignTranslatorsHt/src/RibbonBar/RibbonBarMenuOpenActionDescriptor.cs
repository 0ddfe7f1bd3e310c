/*
 * Recorded opening of a ribbon bar menu, performed by clicking the menu element. Callers give
 * either the item, group and tab indices, or only the item index. Those values and the
 * QuickAccessEnabled flag are used only to build the Description. Execute and ToCode both resolve
 * the element registered under RibbonBarMenu and click it.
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
	[DataContract(Name = "RibbonBarMenuOpenActionDescriptor",
		   Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadRibbonBar")]
	public class RibbonBarMenuOpenActionDescriptor : RadControlAction
	{
		/// <summary>
		/// Position of the menu, exposed as ItemIndex. It is used only in Description.
		/// </summary>
		private int index;
		private int tabIndex;
		private int groupIndex;
		/// <summary>
		/// Picks the Description format. Neither constructor sets it, so it changes only through
		/// QuickAccessEnabled.
		/// </summary>
		private bool isEnabledQA;

		/// <summary>
		/// Argument order is item, group, then tab. RibbonBarMenuTranslator passes values in this
		/// same order.
		/// </summary>
		public RibbonBarMenuOpenActionDescriptor(Element button, int index, int groupIndex, int tabIndex)
			: base("RibbonBarMenu", button)
		{
             this.index = index;
			this.tabIndex = tabIndex;
			this.groupIndex = groupIndex;
			TargetsCustomControlTypes.Add(ControlName,
				 typeof(RadRibbonBarMenu));
		}

		/// <summary>
		/// Leaves tabIndex and groupIndex at 0 and the quick access flag false.
		/// </summary>
		public RibbonBarMenuOpenActionDescriptor(Element button, int index)
			: base("RibbonBarMenu", button)
		{
			this.index = index;
			TargetsCustomControlTypes.Add(ControlName,
				 typeof(RadRibbonBarMenu));
		}


		/// <summary>
		/// Leaves every field at its default and registers no custom control type.
		/// </summary>
		public RibbonBarMenuOpenActionDescriptor()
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
		[DataMember(Name="ButtonIndex")]
		public int GroupIndex
		{
			get { return groupIndex; }
			set 
			{
				groupIndex = value;
				OnPropertyChanged("GroupIndex");
			}
		}
		[DataDriven]
		[Category("Behavior")]
		[Description("The index of the toolbar button: available for vizualization only")]
		[DataMember(Name="GroupIndex")]
		public int ItemIndex
		{
			get { return index; }
			set 
			{
                index = value;
				OnPropertyChanged("ButtonIndex");
			}
		}


		/// <summary>
		/// Hidden from the property grid but still a data member. A change refreshes all properties
		/// in the grid.
		/// </summary>
		[Category("Behavior")]
		[Browsable(false)]
		[Description("Get whether the button has quick access enabled")]
		[DataMember]
		[RefreshProperties(RefreshProperties.All)]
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

		public override void Execute(Browser browser)
		{
			// Get the control element
            RadRibbonBarMenu control = ControlElement.As<RadRibbonBarMenu>();
			// Opening a menu is a plain Click on the menu wrapper.
			control.Click();  
		}

		protected override string Description
		{
			get
			{
				// With quick access and item 4 this gives "quick access-> menu'4' open action".
				// Otherwise tab 1, group 0, item 4 gives "tab'1'-> group'0'-> menu'4' open
				// action".
				if (QuickAccessEnabled)
                    return string.Format("quick access-> menu'{0}' open action", ItemIndex);
				else
					return string.Format("tab'{0}'-> group'{1}'-> menu'{2}' open action", TabIndex, GroupIndex, ItemIndex);
			}
		}

		public override void ToCode()
		{
			base.ToCode();

			// Emits the same Click call that Execute performs, under the RibbonBarMenu name
			// registered in the constructors.
			InvokeMethod("RibbonBarMenu",
				typeof(RadRibbonBarMenu), true,
                "Click");
		}

	}
}
