using System;
using ArtOfTest.Common.Design.Extensibility;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.TreeListView
{
    /// <summary>
    /// Records a Resize action on a RadColumn
    /// </summary>
    [DataContract(Name = "RadTreeListViewColumnResizeAction")]
    [Serializable]
    public class TreeListViewColumnResizeAction : Common.RadControlActionDescriptor
    {
        /// <summary>
        /// Used only for the description; Execute locates the column through the recorded target,
        /// not through this text.
        /// </summary>
        string text;
        int offset;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public TreeListViewColumnResizeAction()
        {
        }

        /// <summary>
        /// Creates and instance of the action with its properties.
        /// </summary>
        /// <param name="target">The target of the action - the RadColumn.</param>
        /// <param name="text">The text of the column.</param>
        /// <param name="offset">The offset to resize by.</param>
        public TreeListViewColumnResizeAction(FrameworkElement target, string text, int offset)
            : base("radcolumn", typeof(RadColumn), target)
        {
            this.text = text;
            this.offset = offset;
        }

        /// <summary>
        /// Gets or sets the text of the column to resize.
        /// </summary>
        [DataMember(Name = "Text")]
        [Category("Execution")]
        [Description("The text of the column to resize.")]
        [ReadOnly(true)]
        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        /// <summary>
        /// Gets or sets the offset to resize with, a negative value means to SHRINK while a positive one to EXPAND.
        /// </summary>
        [DataMember(Name = "Offset")]
        [Category("Execution")]
        [Description("The offset to resize by. Negative value means to left while positive - to right.")]
        [DataDriven()]
        public int Offset
        {
            get { return offset; }
            set 
            { 
                // Only this setter raises a change notification, so editors refresh after an
                // Offset change but not after a Text change.
                offset = value;
                OnPropertyChanged("Offset");
            }
        }

        /// <summary>
        /// Gets the description of the action.
        /// </summary>
        protected override string Description
        {
            // Example: column "Name" with offset -30 reads "'Name' resize by '-30'.".
            get { return string.Format(@"'{0}' resize by '{1}'.", Text, Offset); }
        }

        /// <summary>
        /// Executes the action.
        /// </summary>
        /// <param name="appHost">Host Application</param>
        public override void Execute(ArtOfTest.WebAii.Silverlight.IApplication appHost)
        {
            RadColumn column = ControlElement.CastAs<RadColumn>();
            // Resizes relative to the column's current width, so replaying the step twice applies
            // the offset twice.
            column.Resize(Offset);
        }

        /// <summary>
        /// Converts the action to its string form.
        /// </summary>
        /// <returns>The action in string form.</returns>
        public override void ToCode()
        {
            // The offset is emitted as a literal argument to match Execute.
            ToCodeTargetInvokeMethod("Resize", new object[] { Offset });
        }
    }
}
