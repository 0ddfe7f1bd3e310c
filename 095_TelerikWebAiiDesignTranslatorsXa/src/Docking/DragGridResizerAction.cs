/*
 * Records and replays a drag of a docking grid resizer by a fixed offset. The constructor binds
 * the action to the "radgridresizer" tag and the IRadGridResizer type. Execute casts the bound
 * element to that interface and calls Resize with DragOffset, and ToCode names the same method and
 * argument, so replay and generated code stay in step.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.Docking
{
    [Serializable]
    [DataContract(Name = "RadDockingDragGridResizerAction")]
    public class DragGridResizerAction : RadControlActionDescriptor
    { 
        #region Fields 

        /// <summary>
        /// Only chooses the word used in Description; Execute never reads it.
        /// </summary>
        private Orientation orientation;
        /// <summary>
        /// Passed unchanged to Resize, so its sign and unit are whatever Resize expects.
        /// </summary>
        private int dragOffset;

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves both fields at their type defaults, so DragOffset reads 0 until it is set.
        /// </summary>
        public DragGridResizerAction()
            : base()
        { }

        public DragGridResizerAction(FrameworkElement target, Orientation orientation, int dragOffset)
            : base("radgridresizer", typeof(IRadGridResizer), target)
        {
            this.orientation = orientation;
            this.dragOffset = dragOffset;
        }

        #endregion

        #region Public Properties

        [ReadOnly(true)]
		[Category("Execution")]
		[DataMember(Name = "Orientation")]
        [Description("The resizer orientation value.")]
        public Orientation Orientation
        {
            get
            {
                return orientation;
            }
            set
            {
                orientation = value;
            }
        }

        [Category("Execution")]
        [DataDriven]
        [DataMember(Name = "DragOffset")]
        [Description("The drag offset value.")]
        public int DragOffset
        {
            get { return dragOffset; }
            set
            {
                dragOffset = value;
                // Raised after the store, so listeners read the new value; the Orientation setter
                // raises no such notification.
                OnPropertyChanged("DragOffset");
            }
        }

        #endregion

        #region Protected Properties

        protected override string Description
        {
            get
            {
                // Any value other than Vertical reads as horizontal; Vertical with offset 40 gives
                // "vertical resize by offset '40'.".
                string resizerType = Orientation == Orientation.Vertical ? "vertical" : "horizontal";

                return string.Format("{0} resize by offset '{1}'.", resizerType, DragOffset);
            }
        }

        #endregion

        #region Methods

        public override void Execute(IApplication appHost)
        {
            ControlElement.CastAs<IRadGridResizer>().Resize(DragOffset);
        }

        public override void ToCode()
        {
            string methodName = "Resize";
            // The name must match the call made in Execute, or generated code would differ from
            // replay.
            ToCodeTargetInvokeMethod(methodName, DragOffset);
        }

        #endregion
    } 
}
