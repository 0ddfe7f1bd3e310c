using System.Linq;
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
    /// A custom Drag & Drop Descriptor for RadListBox: Provided for the DragAndDropTo method.
    /// This overload removes the the dependency on rectangle (remove the 'drophit' parameters). These parameters
    /// are currently required for the recorded drag and drop. In this specific case, the drop point will ve the middle of the
    /// the destination item
    /// </summary>
    [System.Serializable]
    [DataContract(Name = "DragAndDropToElement", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadListBox")]
    public class DragAndDropToElement : RadControlAction
    {
        /// <summary>
        /// The drop element is stored in Targets under the text it had when recorded, which
        /// DestinationItemText may no longer match once edited.
        /// </summary>
        string destinationItemText;
        string sourceItemText;

        /// <summary>
        /// Creates a new instance of the <see cref="DragAndDropToElement"/>.
        /// </summary>
        /// <param name="sourceItem"></param>
        /// <param name="destinationItem"></param>
        public DragAndDropToElement(Element sourceItem, Element destinationItem, string text)
            : base("RadListBoxItem", sourceItem)
        {
            destinationItemText = text;
            // The source text is taken from the live element at record time, unlike the
            // destination text, which the caller supplies.
            this.sourceItemText = sourceItem.InnerText;
            // Adding a second target with the same text key throws, so the destination text must
            // be distinct from other target keys.
            this.Targets.Add(destinationItemText, destinationItem);
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadListBoxItem));   
        }

        /// <summary>
        /// Used for serialization purposes.
        /// </summary>
        public DragAndDropToElement()
        { }

        /// <summary>
        /// Gets or sets the destination item 
        /// </summary>
        [Category("Behavior")]
        [DisplayName("Destination Item")]
        [Description("The text of the destination item.")]
        [DataDriven]
        [DataMember]
        public string DestinationItemText
        {
            get
            {
                return destinationItemText;
            }
            set
            {
                destinationItemText = value;
                OnPropertyChanged("DestinationItemText");
            }
        }

        /// <summary>
        /// Gets or sets the source item.
        /// </summary>
        [Category("Behavior")]
        [DisplayName("Source Item")]
        [Description("The text of the source item.")]
        [DataDriven]
        [DataMember]
        public string SourceItemText
        {
            get
            {
                return sourceItemText;
            }
            set
            {
                sourceItemText = value;
                OnPropertyChanged("SourceItemText");
            }
        }



        /// <summary>
        /// Create the description
        /// </summary>
        protected override string Description
        {
            get
            {
                // Shown in the step list only; replay uses the element references, not these
                // texts.
                return string.Format("'{0}' drag to '{1}' ", SourceItemText, DestinationItemText);
            }
        }

        /// <summary>
        /// Execute the descriptor at the given point.
        /// </summary>
        /// <param name="browser">The browser object on which to perform to action</param>
        public override void Execute(Browser browser)
        {
            RadListBoxItem dragItem = ControlElement.As<RadListBoxItem>();
            // The drop item is the target other than the dragged one (ControlName), whatever
            // DestinationItemText now says.
            RadListBoxItem dropItem = ((Element)Targets.First(t => t.Key != ControlName).Value).As<RadListBoxItem>();

            // With no offset given, the drop lands in the middle of the destination item.
            dragItem.DragAndDropTo(dropItem); 
        }

        /// <summary>
        /// Generate the code.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();
            // The destination item is the element other than the dragged one (ControlName), as in
            // Execute.
            InvokeMethod(ControlName, typeof(RadListBoxItem), true,
                "DragAndDropTo", new object[] { CreateElementReference(ElementDescriptors.Keys.First(k => k != ControlName)) });
        }
    }
}
