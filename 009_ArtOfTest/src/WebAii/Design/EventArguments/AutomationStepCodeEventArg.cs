using System;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.EventArguments
{
    /// <summary>
    /// this class contains the data passed back by Track Modification Step Action
    /// </summary>
    internal class AutomationStepCodeEventArg : EventArgs
    {
        #region Public Variables

        /// <summary>
        /// Set of event type for Automation Step Codes
        /// </summary>
        public AutomationStepCodeEventType EventType
        {
            // The private setters mean all three values are fixed by the constructor and cannot be
            // changed by handlers.
            get;
            private set;
        }

        /// <summary>
        /// Test
        /// </summary>
        public Test Test
        {
            get;
            private set;
        }

        /// <summary>
        /// Step ViewModel
        /// </summary>
        public IStepViewModel Step
        {
            get;
            private set;
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="step"></param>
        /// <param name="test"></param>
        /// <param name="eventType"></param>
        public AutomationStepCodeEventArg(IStepViewModel step, Test test, AutomationStepCodeEventType eventType)
        {
            // Values are stored without checks, so any of them may be null as given by the caller.
            this.Step = step;
            this.Test = test;
            this.EventType = eventType;
        }
        #endregion
    }
}
