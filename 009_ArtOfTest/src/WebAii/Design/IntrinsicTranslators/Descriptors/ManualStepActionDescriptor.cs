using System;
using System.CodeDom;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Threading;

using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    /// <summary>
    /// This class represents a Manual Step Action Descriptor
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0")]
    class ManualStepActionDescriptor : ActionDescriptor
    {
        #region Fields
        private string _stepDescription;
        /// <summary>
        /// The timeout is in minutes, 10 by default.
        /// </summary>
        private int _executionTimeout = 10;
        #endregion

        #region Constructor
        /// <summary>
        /// Default constructor
        /// </summary>
        public ManualStepActionDescriptor() { }

        /// <summary>
        /// Overload constructor
        /// </summary>
        /// <param name="stepdescription"></param>
        public ManualStepActionDescriptor(string stepdescription)
            : this()
        {
            _stepDescription = stepdescription;

            // Only this constructor marks these properties read-only; the default constructor
            // leaves them untouched.
            DynamicReadOnlyProperties["WaitOnElements"] = true;
            DynamicReadOnlyProperties["WaitOnElementsTimeout"] = true;
        }
        #endregion

        /// <summary>
        /// FriendlyDescription
        /// </summary>
        public override string FriendlyDescription
        {
            get
            {
                return string.Format("Manual: {0}", _stepDescription);
            }
        }

        /// <summary>
        /// User decription for the failed step.
        /// </summary>
        public string UserComment { get; set; }

        /// <summary>
        /// When implemented, this emthod will execute the logic in this descriptor.
        /// 
        /// this method is called by the execution engine.
        /// </summary>
        /// <param name="autoHost"></param>
        public override void Execute(IAutomationHost autoHost)
        {
            bool? failed = null;
            // The prompt runs on its own thread, set to STA below as the UI dialog needs, while
            // playback blocks in Join. The captured failed flag stays null until the tester
            // answers.
            Thread t = new Thread(() =>
            {
                var mspDlg = new ManualStepPrompt();
                mspDlg.StepDescription.Text = ManualDescription;
                var dlgResult = Telerik.TestStudio.BaseUI.UI.ModalWindow.Show(mspDlg);
                // Cancel means the tester reported a failure, and their comment is captured. Any
                // other result counts as a pass.
                if (dlgResult == System.Windows.Forms.DialogResult.Cancel)
                {
                    UserComment = mspDlg.FailureComment.Text;
                    failed = true;
                }
                else
                {
                    failed = false;
                }

                // This shuts down the dispatcher belonging to the prompt thread, so that thread
                // can finish once the dialog closes.
                System.Windows.Threading.Dispatcher.CurrentDispatcher.InvokeShutdown();
            });
            t.SetApartmentState(ApartmentState.STA);
            // Join waits ExecutionTimeout minutes converted to milliseconds: 10 minutes gives
            // 600000 ms. The product fits in an int only up to 35791 minutes.
            t.Start();

            // wait for the execution timeout
            t.Join(_executionTimeout * 60 * 1000); // in min

            // failed is still null only when Join returned before the tester answered, which is
            // reported as a timeout. A failure throws with the tester's comment.
            if (!failed.HasValue) // timeout
                throw new TimeoutException(string.Format("Manual step '{0}' timed out after '{1}' min.", this.ManualDescription, this.ExecutionTimeout));
            else if (failed.Value) // failed
                throw new Exception(string.Format("Manual step '{0}' failed.\r\nFailure Comment: {1}", this.ManualDescription, this.UserComment));
        }

        /// <summary>
        /// Description
        /// </summary>
        [DataMember(Name = "Description")]
        [Category("Manual Properties")]
        [PrimaryProperty]
        public string ManualDescription
        {
            get
            {
                return _stepDescription;
            }
            set
            {
                _stepDescription = value;
                OnPropertyChanged("ManualDescription");
            }
        }

        /// <summary>
        /// ExecutionTimeout
        /// </summary>
        [DataMember(Name = "ExecutionTimeout")]
        [Category("Manual Properties")]
        [Description("Timeout in (mins) to wait for the manual execution, else step will time out and log a failure.")]
        [PrimaryProperty]
        public int ExecutionTimeout
        {
            get
            {
                return _executionTimeout;
            }
            set
            {
                _executionTimeout = value;
                OnPropertyChanged("ExecutionTimeout");
            }
        }

        /// <summary>
        /// TechnologyType
        /// </summary>
        public override TechnologyType TechnologyType
        {
            get { return TechnologyType.Html; }
        }

        /// <summary>
        /// SupportsConvertToCode
        /// </summary>
        public override bool SupportsConvertToCode
        {
            // Manual steps cannot be turned into code; they need a tester at playback.
            get { return false; }
        }

        internal override bool RequiresHostToExecute
        {
            get { return false; }
        }
        #region Hide Base Properties

        /// <summary>
        /// Hide this property since it is not relevant for this type
        /// </summary>
        [Browsable(false)]
        public override bool WaitOnElements { get { return false; } }

        /// <summary>
        /// Hide this property since it is not relevant for this type
        /// </summary>
        [Browsable(false)]
        public override int WaitOnElementsTimeout { get { return 0; } }

        /// <summary>
        /// UseStepWaitOnElementsTimout
        /// </summary>
        [Browsable(false)]
        public override bool UseStepWaitOnElementsTimout { get { return false; } }

        /// <summary>
        /// Hide this property since it is not relevant for this derivedType
        /// </summary>
        [Browsable(false)]
        public SearchElementOrderType SearchByImageFirst { get { return SearchElementOrderType.False; } }

        #endregion

        public override bool HasRequiredValue(string propertyName)
        {
            // Only a null or empty description fails the required-value check. Every other
            // property name is reported as satisfied.
            if (propertyName == "ManualDescription")
            {
                return !string.IsNullOrEmpty(this._stepDescription);
            }

            return true;
        }

    }
}
