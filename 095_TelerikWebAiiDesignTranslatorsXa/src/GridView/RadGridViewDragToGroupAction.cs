/*
 * A serializable action that drags a grid view header cell onto the group panel. A header cell
 * index is stored and serialized. Execute works only on the resolved header cell element, while
 * Description and ToCode also include the stored index.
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
	[DataContract(Name = "RadGridViewDragToGroupAction")]
	public class RadGridViewDragToGroupAction : RadControlActionDescriptor
	{
		/// <summary>
		/// Set by the constructor or through HeaderCellIndex, and zero after the parameterless
		/// constructor.
		/// </summary>
		private int	 headerCellIndex;

		public RadGridViewDragToGroupAction()
		{ }

        /// <summary>
        /// Passes the gridviewheadercell tag and the header cell interface type to the base, then
        /// stores the index.
        /// </summary>
        public RadGridViewDragToGroupAction(FrameworkElement target, int headerCellIndex)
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

		protected override string Description
		{
			get 
			{
                // Formats ControlElement itself, so its first placeholder shows whatever the
                // element's ToString returns.
                return string.Format("headerCell '{0}' drag to grouppanel '{1}'.",
					ControlElement, headerCellIndex);
			}
		}

		#region Public Methods

		public override void Execute(IApplication appHost)
		{
            IGridViewHeaderCell headerCell = ControlElement.CastAs<IGridViewHeaderCell>();

            // DragToGroupPanel takes no arguments; the element itself identifies which header is
            // dragged.
            headerCell.DragToGroupPanel();

		}

		public override void ToCode()
		{
			// The generated call is named DragToGroup and receives HeaderCellIndex as its single
			// argument.
			ToCodeTargetInvokeMethod("DragToGroup", HeaderCellIndex);
		}

		#endregion


	}
}
