namespace Telerik.WebAii.Design.Translators.Xaml.GridView
{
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

	/// <summary>
	/// Selects a grid view row at playback by left-clicking it. The row index is kept only for the
	/// Description text.
	/// </summary>
	public class RowSelectAction : RadControlActionDescriptor
	{
		private int index;

		/// <summary>
		/// Leaves RowIndex at zero until it is set.
		/// </summary>
		public RowSelectAction()
		{ }

		/// <summary>
		/// The second base argument here is the row translator type, while the other row actions
		/// pass an interface.
		/// </summary>
		public RowSelectAction(FrameworkElement target, int index)
            : base("gridviewrow", typeof(GridViewRowTranslator), (IFrameworkElement)target)
		{
			this.index = index;
		}

		[DataMember]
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

		protected override string Description
		{
			get 
			{
				// For a RowIndex of 5, this gives: row '5' select action.
				return string.Format("row '{0}' select action.", RowIndex);
			}
		}

		#region Public Methods

		public override void Execute(IApplication appHost)
		{
            IGridViewRow gridViewRow = ControlElement.CastAs<IGridViewRow>();

            // Clicks with the left button and passes 30 and 30 as the two coordinate arguments.
            // RowIndex is not used.
            gridViewRow.MouseClick(MouseClickType.LeftClick, 30, 30);


		}


		public override void ToCode()
		{
			// The generated call names MouseClick without the click type or coordinates that
			// Execute uses.
			ToCodeTargetInvokeMethod("MouseClick");
		}

		#endregion

	}
}
