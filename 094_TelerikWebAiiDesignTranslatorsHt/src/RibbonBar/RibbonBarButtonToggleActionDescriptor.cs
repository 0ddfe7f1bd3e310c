/*
 * Recorded toggle of a ribbon bar toggle button. Callers pass either the button, group and tab
 * indices, or the button index plus an explicit quick access flag. The indices and flag only
 * choose and fill the Description text. Execute and ToCode both reach the element registered under
 * RibbonBarToggleButton and call Toggle on it rather than Click.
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
	[DataContract(Name = "RibbonBarButtonToggleActionDescriptor",
		   Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadRibbonBar")]
	public class RibbonBarButtonToggleActionDescriptor : RadControlAction
	{
		/// <summary>
		/// Button position shown in the Description. It is not used to find the element.
		/// </summary>
		private int index;
		private int tabIndex;
		private int groupIndex;
		/// <summary>
		/// Chooses between the quick access and the tab/group/button wording in Description.
		/// </summary>
		private bool isEnabledQA;

		/// <summary>
		/// Parameter order is groupIndex then tabIndex, while Description prints the tab first.
		/// This constructor leaves the quick access flag false.
		/// </summary>
		public RibbonBarButtonToggleActionDescriptor(Element button, int index, int groupIndex, int tabIndex)
			: base("RibbonBarToggleButton",button)
		{
            this.index = index;
			this.tabIndex = tabIndex;
			this.groupIndex = groupIndex;
			TargetsCustomControlTypes.Add(ControlName,
				 typeof(RadRibbonBarToggleButton));
		}

		/// <summary>
		/// Quick access variant. It sets the flag directly and leaves tabIndex and groupIndex at 0,
		/// and Description ignores them whenever the flag is true.
		/// </summary>
		public RibbonBarButtonToggleActionDescriptor(Element button, int index, bool isEnabled)
			: base("RibbonBarToggleButton", button)
		{
            this.index = index;
			this.isEnabledQA = isEnabled;
			TargetsCustomControlTypes.Add(ControlName,
				 typeof(RadRibbonBarToggleButton));
		}


		/// <summary>
		/// Leaves all fields at their defaults and registers no custom control type.
		/// </summary>
		public RibbonBarButtonToggleActionDescriptor()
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
		/// Not shown in the property grid but still serialized. Changing it makes a property grid
		/// refresh every property, since it switches the Description wording.
		/// </summary>
		[RefreshProperties(RefreshProperties.All)]
		[Category("Behavior")]
		[Browsable(false)]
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

		public override void Execute(Browser browser)
		{
			// Get the control element
            RadRibbonBarToggleButton control = ControlElement.As<RadRibbonBarToggleButton>();
			// Calls Toggle rather than Click, matching the method name that ToCode emits.
			control.Toggle();
		}

		protected override string Description
		{
			get
			{
				// With quick access and button 2 this gives "quick access -> button'2' toggle
				// action". Without it, tab 0, group 1, button 2 gives "tab'0'-> group'1' ->
				// button'2' toggle action".
				if (QuickAccessEnabled)
                    return string.Format("quick access -> button'{0}' toggle action", ButtonIndex);
				else
					return string.Format("tab'{0}'-> group'{1}' -> button'{2}' toggle action", TabIndex, GroupIndex, ButtonIndex);
			}
		}

		public override void ToCode()
		{
			base.ToCode();

			// The name must stay RibbonBarToggleButton, the same as in the constructors, so the
			// generated call targets the registered element.
			InvokeMethod("RibbonBarToggleButton",
				typeof(RadRibbonBarToggleButton), true,
				"Toggle");
		}

	}
}
