/*
 * A serializable action that resizes a grid view column by dragging its header cell by an integer
 * offset. Text names the header cell and is shown only in Description. Offset is editable,
 * data-driven and serialized, and it is the single value passed to Resize, both at playback and in
 * the generated code.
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
	[DataContract(Name = "RadGridViewDragColumnResizeAction")]
	public class RadGridViewColumnResizeAction : RadControlActionDescriptor
	{
        private string text;
		private int dragOffset;

		/// <summary>
		/// Leaves Text null and Offset zero until the data members are filled in.
		/// </summary>
		public RadGridViewColumnResizeAction()
		{ }

        /// <summary>
        /// Stores the header text and the offset. The gridviewheadercell tag and the header cell
        /// interface type go to the base.
        /// </summary>
        public RadGridViewColumnResizeAction(FrameworkElement target, string text, int offset)
            : base("gridviewheadercell", typeof(IGridViewHeaderCell), (IFrameworkElement)target)
		{
            this.text = text;
			this.dragOffset = offset;
		}
        
        /// <summary>
        /// ReadOnly keeps the header text from being edited in the property grid, while Offset
        /// stays editable.
        /// </summary>
        [Category("Execution")]
        [Description("The text of the header cell to resize.")]
        [ReadOnly(true)]
        [DataMember(Name = "Text")]
        public string Text
        {
            get { return text; }
            set { text = value; }
        }

		/// <summary>
		/// Following the description attribute, an Offset of -20 drags to the left and an Offset of
		/// 20 drags to the right.
		/// </summary>
		[Category("Execution")]
		[DataDriven]
		[Description("The offset to resize by. Negative value means to left while positive - to right.")]
        [DataMember(Name = "Offset")]
		public int Offset
		{
			get
			{
				return dragOffset;
			}
			set
			{
				dragOffset = value;
			}
		}

		protected override string Description
		{
			get 
			{
                // For a Text of Name and an Offset of -15, this gives: 'Name' resize by '-15'.
                return string.Format("'{0}' resize by '{1}'.", Text, Offset);
			}
		}

		#region Public Methods

		public override void Execute(IApplication appHost)
		{
            IGridViewHeaderCell headerCell = ControlElement.CastAs<IGridViewHeaderCell>();
			// Reads Offset through the property, so an offset that was edited or data-bound after
			// recording is the one used.
			headerCell.Resize(Offset);
		}

		public override void ToCode()
		{
			// Emits a Resize call that carries the same Offset that Execute uses.
			ToCodeTargetInvokeMethod("Resize", Offset);
		}

		#endregion
	}
}
