/*
 * A serializable action that drags a grid view header cell onto a header gripper to reorder
 * columns. It stores a target header index and a thumb name, and both are serialized. Execute
 * passes both values to DragToHeaderGripper on the resolved header cell. Description shows the
 * element and the index.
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
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Controls.Xaml;

	using Telerik.WebAii.Design.Translators.Xaml.Common;

	[Serializable]
	[DataContract(Name = "RadGridViewDragToReorderAction")]
	public class RadGridViewDragToReorderAction : RadControlActionDescriptor
	{
		private int	 headerCellIndex;
        /// <summary>
        /// No constructor sets this field, so it holds the enum default until ThumbName is
        /// assigned, for example when the data member is deserialized.
        /// </summary>
        private HeaderCellThumbName thumbName;

		public RadGridViewDragToReorderAction()
		{ }

        /// <summary>
        /// Stores only the index. The tag and the header cell interface type go to the base.
        /// </summary>
        public RadGridViewDragToReorderAction(FrameworkElement target, int headerCellIndex)
            : base("gridviewheadercell", typeof(IGridViewHeaderCell), (IFrameworkElement)target)
		{
            this.headerCellIndex = headerCellIndex;
		}

		[DataMember]
		public int HeaderCellIndex
		{
			get
			{
				return headerCellIndex;
			}
			set
			{
				headerCellIndex = value;
			}
		}

        /// <summary>
        /// Read by both Execute and ToCode, so changing it changes which gripper thumb is targeted.
        /// </summary>
        [DataMember]
        public HeaderCellThumbName ThumbName
		{
			get
			{
				return thumbName;
			}
			set
			{
				thumbName = value;
			}
		}

		protected override string Description
		{
			get 
			{
                // The thumb name does not appear in this text. Two actions that differ only in
                // ThumbName get the same description.
                return string.Format("headerCell '{0}' drag to headerCell thumb '{1}'.", 
					ControlElement, headerCellIndex);
			}
		}

		#region Public Methods

		public override void Execute(IApplication appHost)
		{
            IGridViewHeaderCell headerCell = ControlElement.CastAs<IGridViewHeaderCell>();

            // Uses the fields directly rather than the properties. The result is the same because
            // the properties only wrap these fields.
            headerCell.DragToHeaderGripper(headerCellIndex, thumbName);

		}

		public override void ToCode()
		{
            // The generated code passes both the index and the thumb name.
            ToCodeTargetInvokeMethod("DragToHeaderGripper", HeaderCellIndex, ThumbName);
		}

		#endregion

	}
}
