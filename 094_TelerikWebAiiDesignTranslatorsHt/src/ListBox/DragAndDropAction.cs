using System.Runtime.Serialization;
using System.ComponentModel;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Design.Translators.Html.Common;
namespace Telerik.WebAii.Design.Translators.Html.ListBox
{
    /// <summary>
    /// Drag and drop with offset descriptor. For the RadListBox translator, a special descriptor is
    /// required as the TD html tag has child elements which will cause the drop action to be
    /// canceled. Please see the other overload in case the drop point is not to be considered.
    /// </summary>
    [System.Serializable]
    [DataContract(Name = "DradAndDropAction", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadListBox")]
    public class DragAndDropAction : RadControlAction
    {
        /// <summary>
        /// The recorded item text and the two offsets are the whole replayable state; the element
        /// itself comes from the base action.
        /// </summary>
        string sourceItemText;
        int offsetX;
        int offsetY;

        /// <summary>
        /// Creates a new instance of the <see cref="DragAndDropAction"/>. 
        /// </summary>
        /// <param name="sourceItem"></param>
        public DragAndDropAction(Element sourceItem, string sourceText, int offsetX, int offsetY)
            : base("RadListBoxItem", sourceItem)
        {
            // The text is passed in by the caller rather than read from the element, so it can
            // differ from the item's live text.
            sourceItemText = sourceText;
            this.offsetX = offsetX;
            this.offsetY = offsetY;
            // Registering the control type lets the step resolve ControlName as a RadListBoxItem
            // on replay and in generated code.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadListBoxItem));
        }

        /// <summary>
        /// Used for serialization purposes.
        /// </summary>
        public DragAndDropAction()
        { }

        /// <summary>
        /// Get or set the source item text.
        /// </summary>
        [Category("Behavior")]
        [Description("The text of the source item: available for vizualization only")]
        [DataDriven]
        [PrimaryProperty]
        [DataMember]
        public string SourceItemText
        {
            get { return sourceItemText; }
            set
            {
                sourceItemText = value;
                OnPropertyChanged("SourceItemText");
            }
        }

        /// <summary>
        /// Get or set the offset on the x axis.
        /// </summary>
        [Category("Behavior")]
        [Description("The destination item x offset towards source item .")]
        [DataDriven]
        [PrimaryProperty]
        [DataMember]
        public int OffsetX
        {
            get { return offsetX; }
            set
            {
                offsetX = value;
                OnPropertyChanged("OffsetX");
            }
        }

        /// <summary>
        /// Get or set the offset on the y axis.
        /// </summary>
        [Category("Behavior")]
        [Description("The destination item y offset towards source item.")]
        [DataDriven]
        [PrimaryProperty]
        [DataMember]
        public int OffsetY
        {
            get { return offsetY; }
            set
            {
                offsetY = value;
                OnPropertyChanged("OffsetY");
            }
        }

        /// <summary>
        /// Create the description
        /// </summary>
        protected override string Description
        {
            get
            {
                // Reads offsetX through the field and OffsetY through the property; both return
                // the same stored values.
                return string.Format("'{0}' drop with offset '({1},{2})'.", SourceItemText, offsetX, OffsetY);
            }
        }

        /// <summary>
        /// Execute the desscriptor at the given specified.
        /// </summary>
        /// <param name="browser">The current browser object on which to perform the action</param>
        public override void Execute(Browser browser)
        {
            // The offsets are relative to the centre of the dragged item, as computed by the
            // translator, so 0,0 drops the item onto itself.
            RadListBoxItem dragItem = ControlElement.As<RadListBoxItem>();
            dragItem.DragAndDropWithOffset(offsetX, offsetY);
        }

        /// <summary>
        /// Generate the code.
        /// </summary>
        public override void ToCode()
        {
            // The base call must run first so the element lookup is emitted before the method call
            // that uses it.
            base.ToCode();

            // The offsets are written into the generated code as literal arguments, so data
            // binding does not reach them there.
            InvokeMethod(ControlName, typeof(RadListBoxItem), true,
                "DragAndDropWithOffset", new object[] { this.offsetX, this.offsetY });
        }
    }
}
