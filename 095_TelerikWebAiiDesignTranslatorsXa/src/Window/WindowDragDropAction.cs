/*
 * Records one drag on a RadWindow as a serializable action: an action type plus X and Y pixel
 * offsets. Execute replays it by calling the matching IRadWindow move or resize method. ToCode
 * emits a call to a method with the same name and the same argument list. Description builds the
 * step text, and it shows only the offset the action type uses. The switches in Execute and ToCode
 * list the same cases, so a replayed step and its generated code stay in step.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Design.Translators.Xaml.Properties;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.Window
{
    [Serializable]
    [DataContract(Name = "RadWindowDragDropAction")]    
    public class WindowDragDropAction : RadControlActionDescriptor
    {
        /// <summary>
        /// These fields back the data-driven properties below, and each setter raises
        /// OnPropertyChanged with the property's own name.
        /// </summary>
        private WindowDragDropActionType actionType;
        private int offsetX;
        private int offsetY;

        public WindowDragDropAction() { }

        /// <summary>
        /// The base receives the "radwindow" tag and the IRadWindow type, which is later used to
        /// cast ControlElement.
        /// </summary>
        public WindowDragDropAction(FrameworkElement target, WindowDragDropActionType actionType, int offsetX, int offsetY)
            : base("radwindow", typeof(IRadWindow), target)
        {
            this.actionType = actionType;
            this.offsetX = offsetX;
            this.offsetY = offsetY;
        }

        /// <summary>
        /// Selects which move or resize method Execute and ToCode use.
        /// </summary>
        [DataMember(Name="ActionType")]     
        [Description("The window drag/drop action type.")]
        [Category("Execution")]
        [DataDriven]
        public WindowDragDropActionType ActionType
        {
            get { return this.actionType; }
            set
            {
                this.actionType = value;
                this.OnPropertyChanged("ActionType");
            }
        }

        /// <summary>
        /// OffsetX is used by Move, ResizeLeft, ResizeRight and the four diagonal resizes; ResizeUp
        /// and ResizeDown ignore it.
        /// </summary>
        [DataMember(Name="OffsetX")]     
        [Description("The window drag/drop OffsetX value when applicable.")]
        [Category("Execution")]
        [DataDriven]
        public int OffsetX
        {
            get { return this.offsetX; }
            set
            {
                this.offsetX = value;
                this.OnPropertyChanged("OffsetX");
            }
        }

        /// <summary>
        /// OffsetY is used by Move, ResizeUp, ResizeDown and the four diagonal resizes; ResizeLeft
        /// and ResizeRight ignore it.
        /// </summary>
        [DataMember(Name = "OffsetY")]     
        [Description("The window drag/drop OffsetY value when applicable.")]
        [Category("Execution")]
        [DataDriven]
        public int OffsetY
        {
            get { return this.offsetY; }
            set
            {
                this.offsetY = value;
                this.OnPropertyChanged("OffsetY");
            }
        }


        /// <summary>
        /// Examples: ResizeLeft with OffsetX 40 gives "'ResizeLeft' by '40' offset."; Move with
        /// (10,-5) gives "'Move' by '(10,-5)' offset."
        /// </summary>
        protected override string Description
        {
            get
            {
                string offset;
                switch (ActionType)
                {
                    case WindowDragDropActionType.ResizeLeft:
                    case WindowDragDropActionType.ResizeRight:
                        offset = OffsetX.ToString();
                        break;
                    case WindowDragDropActionType.ResizeUp:
                    case WindowDragDropActionType.ResizeDown:
                        offset = OffsetY.ToString();
                        break;
                    // Move, the four diagonal resizes and any other value show both offsets as a
                    // pair.
                    default:
                        offset = "(" + OffsetX + "," + OffsetY + ")";
                        break;
                }
                return string.Format("'{0}' by '{1}' offset.", this.ActionType.ToString(), offset);
            }
        }

        /// <summary>
        /// ControlElement is cast to IRadWindow, and the offsets are passed through as relative
        /// amounts.
        /// </summary>
        public override void Execute(IApplication appHost)
        {
            IRadWindow window = ControlElement.CastAs<IRadWindow>();
            // Single-edge resizes pass only the offset on their axis; an unlisted type does
            // nothing.
            switch (ActionType)
            {
                case WindowDragDropActionType.Move:
                    window.MoveBy(OffsetX, OffsetY);
                    break;
                case WindowDragDropActionType.ResizeUp:
                    window.ResizeUp(OffsetY);
                    break;
                case WindowDragDropActionType.ResizeDown:
                    window.ResizeDown(OffsetY);
                    break;
                case WindowDragDropActionType.ResizeLeft:
                    window.ResizeLeft(OffsetX);
                    break;
                case WindowDragDropActionType.ResizeRight:
                    window.ResizeRight(OffsetX);
                    break;
                case WindowDragDropActionType.ResizeUpLeft:
                    window.ResizeUpLeft(OffsetX, OffsetY);
                    break;
                case WindowDragDropActionType.ResizeUpRight:
                    window.ResizeUpRight(OffsetX, OffsetY);
                    break;
                case WindowDragDropActionType.ResizeDownLeft:
                    window.ResizeDownLeft(OffsetX, OffsetY);
                    break;
                case WindowDragDropActionType.ResizeDownRight:
                    window.ResizeDownRight(OffsetX, OffsetY);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The method names and argument order here mirror Execute case by case, so the generated
        /// code makes the same IRadWindow call the replay makes.
        /// </summary>
        public override void ToCode()
        {
            string methodName = null;
            object[] parameters = null;
            switch (this.ActionType)
            {
                case WindowDragDropActionType.Move:
                    methodName = "MoveBy";
                    parameters = new object[] { OffsetX, OffsetY };
                    break;
                case WindowDragDropActionType.ResizeUp:
                    methodName = "ResizeUp";
                    parameters = new object[] { OffsetY };
                    break;
                case WindowDragDropActionType.ResizeDown:
                    methodName = "ResizeDown";
                    parameters = new object[] { OffsetY };
                    break;
                case WindowDragDropActionType.ResizeLeft:
                    methodName = "ResizeLeft";
                    parameters = new object[] { OffsetX };
                    break;
                case WindowDragDropActionType.ResizeRight:
                    methodName = "ResizeRight";
                    parameters = new object[] { OffsetX };
                    break;
                case WindowDragDropActionType.ResizeUpLeft:
                    methodName = "ResizeUpLeft";
                    parameters = new object[] { OffsetX, OffsetY };
                    break;
                case WindowDragDropActionType.ResizeUpRight:
                    methodName = "ResizeUpRight";
                    parameters = new object[] { OffsetX, OffsetY };
                    break;
                case WindowDragDropActionType.ResizeDownLeft:
                    methodName = "ResizeDownLeft";
                    parameters = new object[] { OffsetX, OffsetY };
                    break;
                case WindowDragDropActionType.ResizeDownRight:
                    methodName = "ResizeDownRight";
                    parameters = new object[] { OffsetX, OffsetY };
                    break;
                default:
                    break;
            }

            // The chosen method name and arguments go to the base helper, which emits the call on
            // the target control.
            this.ToCodeTargetInvokeMethod(methodName, parameters);
        }
    }
}
