/*
 * A step that pauses the test for WaitTime milliseconds, 250 by default. Execute sleeps the
 * current thread directly and ignores its host argument. ToCode emits an equivalent Thread.Sleep
 * call with the value written as a literal. WaitTime and FriendlyDescription read the same field,
 * so a change shows up in both.
 */
using System;
using System.CodeDom;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.Serialization;
using System.Threading;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design.Extensibility;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    [Serializable]
    [DataContract(Namespace = "http://designcanvas.example/schemas/WebAiiDesignCanvas/2.0.0")]
    internal class SleepActionDescriptor : ActionDescriptor
    {
        private int _wait = 250;

        public SleepActionDescriptor()
        {
        }

        public override void Execute(IAutomationHost host)
        {
            // No range check is applied to WaitTime. Thread.Sleep blocks indefinitely for -1,
            // throws ArgumentOutOfRangeException for other negative values, and only yields the
            // time slice for 0.
            Thread.Sleep(_wait);
        }

        public override void ToCode()
        {
            TestMethod.Statements.Add(new CodeCommentStatement(this.CustomOrFriendlyDescription));
            // The wait is emitted as a literal, so the generated code keeps the value held at
            // conversion time.
            InvokeMethod("System.Threading.Thread", "Sleep", GetProjectLanguage(), _wait);
        }

        /// <summary>
        /// Execute never touches its host argument, so this step reports that it does not need one.
        /// </summary>
        internal override bool RequiresHostToExecute
        {
            get
            {
                return false;
            }
        }

        [DataMember(Name = "WaitTime")]
        [Description("Time to wait in milli-seconds.")]
        [Category("Behavior")]
        [PrimaryProperty]
        public int WaitTime
        {
            get { return _wait; }
            set { _wait = value; OnPropertyChanged("WaitTime"); }
        }
        
        public override bool DontUseDomState
        {
            get
            {
                return true;
            }
        }

        public override string FriendlyDescription
        {
            get
            {
                // For example, a WaitTime of 1000 gives: Wait for '1000' msec.
                return String.Format("Wait for '{0}' msec.", _wait);
            }
        }

        [Browsable(false)]
        public bool WaitOnElements
        {
            get
            {
                return false;
            }
        }

        [Browsable(false)]
        public int WaitOnElementsTimeout
        {
            get
            {
                return 0;
            }
        }

        [Browsable(false)]
        public bool UseStepWaitOnElementsTimout
        {
            get
            {
                return false;
            }
        }

        [Browsable(false)]
        public SearchElementOrderType SearchByImageFirst
        {
            get
            {
                return SearchElementOrderType.False;
            }
        }

        [Browsable(false)]
        public override TechnologyType TechnologyType
        {
            get { return TechnologyType.Common; }
        }
    }
}
