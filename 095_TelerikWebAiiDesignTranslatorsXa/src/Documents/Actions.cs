/*
 * Defines three recorded steps for a rich text box: a mouse click at a point, a drag selection
 * between two points, and typing text with a per-key delay. Each class passes the "radrichtextbox"
 * tag, the IRadRichTextBox interface and the target element to the RadControlActionDescriptor
 * base. Each keeps its arguments in fields that are exposed as serialized, editable properties.
 * Those values are used twice: Execute casts the bound control element to IRadRichTextBox and
 * replays the gesture, and ToCode emits a call to the same-named method with the same arguments.
 * The translator in this document builds these steps from captured commands, so the points it
 * passes in are already relative to the rich text box's screen rectangle.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.Serialization;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Point = System.Drawing.Point;

namespace Telerik.WebAii.Design.Translators.Xaml.Documents
{
    /// <summary>
    /// Records one click on the rich text box; serialized steps are stored under the data contract
    /// name given here rather than under the class name.
    /// </summary>
    [DataContract(Name = "RadRichTextBoxClickAction"), Serializable]
    public class RichTextBoxClickAction : RadControlActionDescriptor
    {
        /// <summary>
        /// Which button to replay; the translator only ever sets LeftClick or RightClick.
        /// </summary>
        private MouseClickType mouseClickType;
        /// <summary>
        /// Offset from the top-left corner of the rich text box's screen rectangle, not from the
        /// child element that was clicked during recording.
        /// </summary>
        private Point clickPoint;

        public RichTextBoxClickAction(
            ArtOfTest.WebAii.Silverlight.FrameworkElement target,
            Point clickPoint,
            MouseClickType mouseClickType)
            : base("radrichtextbox", typeof(IRadRichTextBox), target)
        {
            this.clickPoint = clickPoint;
            this.mouseClickType = mouseClickType;
        }

        protected override string Description
        {
            get
            {
                // Produces text such as "LeftClick on {X=25,Y=33}." because the enum prints its
                // member name and System.Drawing.Point prints as {X=..,Y=..}.
                return string.Format("{0} on {1}.", MouseClickType, ClickPoint);
            }
        }

        [DataMember(Name = "MouseClickType")]
        [Description("Mouse click type.")]
        [Category("Execution")]
        public MouseClickType MouseClickType
        {
            get
            {
                return mouseClickType;
            }
            set
            {
                mouseClickType = value;
                // Reports the change under the property's own name; the string must stay identical
                // to the property name.
                OnPropertyChanged("MouseClickType");
            }
        }

        [DataMember(Name = "ClickPoint")]
        [Description("Click point.")]
        [Category("Execution")]
        public Point ClickPoint
        {
            get
            {
                return clickPoint;
            }
            set
            {
                clickPoint = value;
                OnPropertyChanged("ClickPoint");
            }
        }

        public override void Execute(IApplication appHost)
        {
            // The cast to the rich text box wrapper is done on every run, and the click lands at
            // the stored offset inside it.
            ControlElement.CastAs<IRadRichTextBox>().MouseClick(
                MouseClickType, ClickPoint);
        }

        public override void ToCode()
        {
            // Generated code takes the coordinates as two separate integers rather than a Point,
            // in the order click type, X, Y.
            ToCodeTargetInvokeMethod("MouseClick",
                                     MouseClickType, ClickPoint.X, ClickPoint.Y);
        }
    }

    /// <summary>
    /// Records a drag selection between two offsets, both relative to the rich text box rather than
    /// to the elements under the mouse.
    /// </summary>
    [DataContract(Name = "RadRichTextBoxSelectAction"), Serializable]
    public class RichTextBoxSelectAction : RadControlActionDescriptor
    {
        private Point fromPoint;
        private Point toPoint;

        public RichTextBoxSelectAction(ArtOfTest.WebAii.Silverlight.FrameworkElement target,
            Point fromPoint,
            Point toPoint)
            : base("radrichtextbox", typeof(IRadRichTextBox), target)
        {
            this.fromPoint = fromPoint;
            this.toPoint = toPoint;
        }

        protected override string Description
        {
            get
            {
                // For example, "Selection from {X=10,Y=5} to {X=80,Y=5}."; the fields are read
                // directly, which gives the same values as the properties.
                return string.Format("Selection from {0} to {1}.", fromPoint, toPoint);
            }
        }

        [DataMember(Name = "FromPoint")]
        [Description("From point.")]
        [Category("Execution")]
        public Point FromPoint
        {
            get
            {
                return fromPoint;
            }
            set
            {
                fromPoint = value;
                OnPropertyChanged("FromPoint");
            }
        }

        [DataMember(Name = "ToPoint")]
        [Description("To point.")]
        [Category("Execution")]
        public Point ToPoint
        {
            get
            {
                return toPoint;
            }
            set
            {
                toPoint = value;
                OnPropertyChanged("ToPoint");
            }
        }

        public override void Execute(IApplication appHost)
        {
            // Argument order matters: FromPoint is where the drag starts and ToPoint is where it
            // ends.
            ControlElement.CastAs<IRadRichTextBox>().Select(
                FromPoint,
                ToPoint
                );
        }

        public override void ToCode()
        {
            // Four integers are emitted in the order fromX, fromY, toX, toY.
            ToCodeTargetInvokeMethod("Select",
                FromPoint.X, FromPoint.Y, ToPoint.X,
                ToPoint.Y);
        }
    }

    /// <summary>
    /// Records typed text that is replayed key by key.
    /// </summary>
    [DataContract(Name = "RadRichTextBoxSetTextAction"), Serializable]
    public class RichTextBoxSetTextAction : RadControlActionDescriptor
    {
        private string text;
        /// <summary>
        /// Delay applied to each key press while typing; the translator records 10 for every
        /// captured SetText.
        /// </summary>
        private int keyPressTime;

        public RichTextBoxSetTextAction(ArtOfTest.WebAii.Silverlight.FrameworkElement target, string typedText, int keyPressTime)
            : base("radrichtextbox", typeof(IRadRichTextBox), target)
        {
            this.text = typedText;
            this.keyPressTime = keyPressTime;
        }

        protected override string Description
        {
            get
            {
                // A null text is formatted as an empty string, which gives "type '' text action.".
                return string.Format("type '{0}' text action.", text);
            }
        }

        [DataMember(Name = "OffsetFromLeft")]
        [Description("Determines the text to be typed in.")]
        [Category("Execution")]
        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
                OnPropertyChanged("Text");
            }
        }

        [DataMember(Name = "KeyPressTime")]
        [Description("Determines the key press time during the typing.")]
        [Category("Execution")]
        public int KeyPressTime
        {
            get
            {
                return keyPressTime;
            }
            set
            {
                keyPressTime = value;
                OnPropertyChanged("KeyPressTime");
            }
        }

        public override void Execute(IApplication appHost)
        {
            // Replays the stored text through the control's own typing method, using the stored
            // per-key time.
            ControlElement.CastAs<IRadRichTextBox>().TypeText(text, keyPressTime);
        }

        public override void ToCode()
        {
            // Emits the call as TypeText(text, keyPressTime), in the same order as Execute.
            ToCodeTargetInvokeMethod("TypeText", text, keyPressTime);
        }
    }
}
