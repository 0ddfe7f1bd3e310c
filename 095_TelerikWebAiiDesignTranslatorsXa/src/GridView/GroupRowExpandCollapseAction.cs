/*
 * A serializable action that toggles a group row of a grid view during playback and can emit the
 * matching code. The group row index and the action type are kept as data members and shown in
 * Description. Execute and ToCode both work only through the Toggle call on the resolved element.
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
    [DataContract(Name = "RadGridViewGroupExpandCollapseAction")]
	public class GroupRowExpandCollapseAction : RadControlActionDescriptor
	{
		private int index;
		private ExpandCollapseActionType actionType;

		/// <summary>
		/// Leaves the index at zero and the action type at its enum default until the data members
		/// are assigned.
		/// </summary>
		public GroupRowExpandCollapseAction()
		{ }

		/// <summary>
		/// The base receives the gridviewgrouprow tag and the group row interface type. The target
		/// is passed on as an IFrameworkElement.
		/// </summary>
		public GroupRowExpandCollapseAction(FrameworkElement target, int groupRowIndex,
			ExpandCollapseActionType actionType)
            : base("gridviewgrouprow", typeof(IGridViewGroupRow), (IFrameworkElement)target)
		{
			index = groupRowIndex;
			this.actionType = actionType;
		}

		[DataMember]
		public int GroupRowIndex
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

		[DataMember]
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
                // For a GroupRowIndex of 2, the text reads '2', then the quoted name of the
                // ActionType value, then the word action.
                return string.Format("'{0}' '{1}' action.",
					GroupRowIndex,
					ActionType.ToString());
			}
		}

		#region Public Methods

		public override void Execute(IApplication appHost)
		{
            // ControlElement is the element resolved by the base descriptor, and it is viewed
            // through the group row interface before the call.
            IGridViewGroupRow gridViewRow = ControlElement.CastAs<IGridViewGroupRow>();

            gridViewRow.Toggle();

		}

		public override void ToCode()
		{
			// The generated code calls Toggle on the target with no arguments, which mirrors
			// Execute.
			ToCodeTargetInvokeMethod("Toggle");
		}

		#endregion

	}
}
