/*
 * Describes a recorded click on a minimized outlook bar item. The item index is kept only for the
 * label: Description shows it, Execute clicks the target through its User member, and ToCode emits
 * a plain target click. Neither replay nor the generated code reads ItemIndex.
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
    [DataContract(Name = "MinimizedOutlookBarItemSelectAction")]
    public class MinimizedOutlookBarItemSelectAction : RadControlActionDescriptor
    {
        private int index;

        /// <summary>
        /// Used when the action is rebuilt without a target; index stays 0 until the setter or
        /// deserialization fills it.
        /// </summary>
        public MinimizedOutlookBarItemSelectAction()
            : base()
        {
        }

        public MinimizedOutlookBarItemSelectAction(FrameworkElement target, int index)
            : base("minimizedoutlookbaritem", typeof(IMinimizedOutlookBarItem), target)
        {
            this.index = index;
        }

        /// <summary>
        /// ReadOnly(true) hides editing in a property grid, while the public setter still lets the
        /// DataMember be restored.
        /// </summary>
        [DataMember(Name = "ItemIndex")]
        [ReadOnly(true)]
        [Description("The index of the item to select.")]
        [Category("Execution")]
        public int ItemIndex
        {
            get { return this.index; }
            set { this.index = value; }
        }

        protected override string Description
        {
            get { return string.Format("'{0}' select action.", ItemIndex); }
        }

        public override void Execute(IApplication appHost)
        {
            ControlElement.CastAs<IMinimizedOutlookBarItem>().User.Click();
        }

        public override void ToCode()
        {
            ToCodeTargetClick();
        }
    }
}
