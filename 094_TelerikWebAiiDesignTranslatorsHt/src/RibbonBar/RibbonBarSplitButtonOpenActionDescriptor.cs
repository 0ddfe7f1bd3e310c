/*
 * Recorded opening of a ribbon bar split button, performed by clicking the element registered
 * under RibbonBarSplitButton. Callers provide either button, group and tab indices or only the
 * button index. Those values and the QuickAccessEnabled flag only shape the Description text.
 * Execute and ToCode both click the same registered element, so replay does not depend on the
 * indices.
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
	[DataContract(Name = "RibbonBarSplitButtonOpenActionDescriptor",
		   Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadRibbonBar")]
	public class RibbonBarSplitButtonOpenActionDescriptor : RadControlAction
	{
		/// <summary>
		/// Button position, shown in Description only.
		/// </summary>
		private int index;
		private int tabIndex;
		private int groupIndex;
		/// <summary>
		/// Selects the quick access wording. No constructor sets it, so it changes only through
		/// QuickAccessEnabled.
		/// </summary>
		private bool isEnabledQA;

		/// <summary>
		/// Parameter order is groupIndex then tabIndex, the reverse of the order Description prints
		/// them in.
		/// </summary>
		public RibbonBarSplitButtonOpenActionDescriptor(Element button, int index, int groupIndex, int tabIndex)
			: base("RibbonBarSplitButton", button)
		{
			this.index = index;
			this.tabIndex = tabIndex;
			this.groupIndex = groupIndex;
			TargetsCustomControlTypes.Add(ControlName,
				 typeof(RadRibbonBarSplitButton));
		}

		/// <summary>
		/// Leaves tabIndex and groupIndex at 0 and the quick access flag false.
		/// </summary>
		public RibbonBarSplitButtonOpenActionDescriptor(Element button, int index)
			: base("RibbonBarSplitButton", button)
		{
            this.index = index;
			TargetsCustomControlTypes.Add(ControlName,
				 typeof(RadRibbonBarSplitButton));
		}


		/// <summary>
		/// Leaves every field at its default and registers no custom control type.
		/// </summary>
		public RibbonBarSplitButtonOpenActionDescriptor()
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
		[Category("Behavior")]
		[Description("The index of the toolbar button: available for vizualization only")]
		[DataDriven]
		[DataMember(Name="GroupIndex")]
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
		/// Hidden from the property grid but serialized. A change refreshes all properties in the
		/// grid because it switches the Description format.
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
            RadRibbonBarSplitButton control = ControlElement.As<RadRibbonBarSplitButton>();
			// Opening is done with Click on the split button wrapper, the same method that ToCode
			// emits.
			control.Click();
		}

		protected override string Description
		{
			get
			{
				// With quick access and button 5 this gives "quick access-> split button'5' open
				// action". Otherwise tab 2, group 1, button 5 gives "tab'2'-> group'1'-> split
				// button'5' open action".
				if (QuickAccessEnabled)
                    return string.Format("quick access-> split button'{0}' open action", ButtonIndex);
				else
					return string.Format("tab'{0}'-> group'{1}'-> split button'{2}' open action", TabIndex, GroupIndex, ButtonIndex);
			}
		}

		public override void ToCode()
		{
			base.ToCode();

			// Keeps the RibbonBarSplitButton name used in the constructors so the generated call
			// targets the registered element.
			InvokeMethod("RibbonBarSplitButton",
				typeof(RadRibbonBarSplitButton), true,
				"Click");
		}

	}
}
