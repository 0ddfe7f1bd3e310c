/*
 * Describes a recorded step that drags a RadOutlookBar's horizontal splitter by an integer offset.
 * The offset is set by the constructor and exposed as the data-driven DragOffset. Description,
 * Execute and ToCode all read that property, so an edited offset changes the label, the replay and
 * the generated DragHorizontalSplitter call together.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.OutlookBar
{
    [Serializable]
    [DataContract(Name = "RadOutlookBarDragHorizontalSplitterAction")]
    public class DragHorizontalSplitterAction : RadControlActionDescriptor
    {
        private int offset;

        public DragHorizontalSplitterAction(FrameworkElement target, int offset)
            : base("radoutlookbar", typeof(IRadOutlookBar), target)
        {
            this.offset = offset;
        }

        [Description("The offset value to drag with.")]
        [DataMember(Name = "DragOffset")]
        [DataDriven]
        [Category("Execution")]
        public int DragOffset
        {
            get { return this.offset; }
            // Raising the change notification after the store lets any listener read the new
            // offset, e.g. 40 instead of 25, when it reacts.
            set { this.offset = value; OnPropertyChanged("DragOffset"); }
        }

        protected override string Description
        {
            // With an offset of 25 this yields "horizontal splitter drag by '25'.".
            get { return string.Format("horizontal splitter drag by '{0}'.", DragOffset); }
        }

        public override void Execute(IApplication appHost)
        {
            ControlElement.CastAs<IRadOutlookBar>().DragHorizontalSplitter(DragOffset);
        }

        public override void ToCode()
        {
            ToCodeTargetInvokeMethod("DragHorizontalSplitter", DragOffset);
        }
    }
}
