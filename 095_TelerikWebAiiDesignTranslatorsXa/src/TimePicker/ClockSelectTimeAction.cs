/*
 * Describes a recorded step that selects a time on a RadClock by the clock item's text. The text
 * is serialized as the data member "Text". Execute casts the target to IRadClock and calls
 * SelectTime with that text, and ToCode emits the same SelectTime call into generated code.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Windows.Forms;

using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design.Execution;

using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.TimePicker
{
    [Serializable]
    [DataContract(Name = "RadClockSelectTimeAction")]
    public class ClockSelectTimeAction : RadControlActionDescriptor
    {
        private string text;

        #region Constructors
        /// <summary>
        /// The parameterless form leaves text null until the Text property is set.
        /// </summary>
        public ClockSelectTimeAction()
            : base()
        {
        }

        /// <summary>
        /// Targets the "radclock" tag and IRadClock type, and keeps the clicked item's text as the
        /// time to select.
        /// </summary>
        public ClockSelectTimeAction(ArtOfTest.WebAii.Controls.Xaml.IFrameworkElement target,
            string itemText)
            : base("radclock", typeof(IRadClock), target)
        {
            this.text = itemText;
        }
        #endregion

        #region Properties
        [ReadOnly(true)]
        [DataMember(Name = "Text")]
        [Description("The clock item text value.")]
        [Category("Execution")]
        public string Text
        {
            get { return this.text; }
            set { this.text = value; }
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Step description, e.g. Text "10:30" gives "select time '10:30'.".
        /// </summary>
        protected override string Description
        {
            get
            {
                return string.Format("select time '{0}'.", this.Text);
            }
        }

        public override void Execute(ArtOfTest.WebAii.Silverlight.IApplication appHost)
        {
            // Replays by casting the target element to IRadClock and selecting by text.
            this.ControlElement.CastAs<IRadClock>().SelectTime(this.Text);
        }

        public override void ToCode()
        {
            this.ToCodeTargetInvokeMethod("SelectTime", this.Text);
        }
        #endregion
    }
}
