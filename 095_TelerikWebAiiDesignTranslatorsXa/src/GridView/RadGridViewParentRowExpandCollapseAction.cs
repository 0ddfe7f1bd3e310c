/*
 * A serializable action that toggles an expandable grid view row. The row index and the action
 * type are serialized under the names RowIndex and ActionType, appear read-only under the
 * Execution category, and are shown in Description. Playback and generated code both call Toggle
 * on the resolved row and pass no arguments.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.GridView
{
	using System;
	using System.ComponentModel;
	using System.Drawing.Design;
	using System.Runtime.Serialization;

	using ArtOfTest.Common.Design;

	using ArtOfTest.Common;
	using ArtOfTest.WebAii.Core;
	using ArtOfTest.WebAii.Silverlight;
	using ArtOfTest.WebAii.Controls.Xaml;
using Telerik.WebAii.Controls.Xaml;

	using Telerik.WebAii.Design.Translators.Xaml.Common;

	[Serializable]
    [DataContract(Name = "RadGridViewExpandableRowExpandCollapseAction")]
	public class RadGridViewParentRowExpandCollapseAction : RadControlActionDescriptor
	{
		private int index;
		private ExpandCollapseActionType actionType;

		/// <summary>
		/// Leaves the index at zero and the action type at its enum default until the data members
		/// are assigned.
		/// </summary>
		public RadGridViewParentRowExpandCollapseAction()
		{ }

		/// <summary>
		/// The base receives the gridviewrow tag and the row interface type, and the target is
		/// passed on as an IFrameworkElement.
		/// </summary>
		public RadGridViewParentRowExpandCollapseAction(FrameworkElement target, int index,
			ExpandCollapseActionType actionType)
            : base("gridviewrow", typeof(IGridViewRow), (IFrameworkElement)target)
		{
			this.index = index;
			this.actionType = actionType;
		}

		/// <summary>
		/// The explicit data member name keeps the serialized key equal to the property name, which
		/// differs from the field name index.
		/// </summary>
		[DataMember(Name = "RowIndex")]
		[Description("The index of the row to expand or collapse.")]
		[ReadOnly(true)]
        [Category("Execution")]
		public int RowIndex
		{
			get
			{
				return index;
			}
			set
			{
				index = value;
			}
		}


        [Category("Execution")]
        [Description("The action type.")]
		[DataMember(Name = "ActionType")]
		[ReadOnly(true)]
		public ExpandCollapseActionType ActionType
		{
			get
			{
				return actionType;
			}
			set
			{
				actionType = value;
			}
		}

		protected override string Description
		{
			get 
			{
                // For a RowIndex of 4, the text starts with '4', followed by the quoted ActionType
                // name and the word action.
                return string.Format("'{0}' '{1}' action.",
					RowIndex,
					ActionType.ToString());
			}
		}

		#region Public Methods

		public override void Execute(IApplication appHost)
		{
            // ControlElement is resolved by the base descriptor and is viewed through the row
            // interface before Toggle is called.
            IGridViewRow gridViewRow = ControlElement.CastAs<IGridViewRow>();

            gridViewRow.Toggle();
		}

		public override void ToCode()
		{
			// The generated call is Toggle with no arguments, which matches Execute.
			ToCodeTargetInvokeMethod("Toggle");
		}

		#endregion

	}
}
