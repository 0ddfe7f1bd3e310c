using System;
using System.Linq;
using ArtOfTest.WebAii.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.Execution
{
    /// <summary>
    /// A fix that a run proposes for one step of a test (TestUpdatePackage): the test's id and the
    /// step's order travel with the run's results; Initialize finds them in the project, then
    /// ApplyUpdate changes the step. ApplyError tells what became of it.
    /// </summary>
    [Serializable]
    public abstract class UpdateInfo
    {
        private Guid testId;
        private int stepOrder;

        [NonSerialized]
        private Test targetTest;
        [NonSerialized]
        private AutomationStep targetStep;

        protected UpdateInfo(Guid testId, int stepOrder)
        {
            this.testId = testId;
            this.stepOrder = stepOrder;
        }

        public Guid TestId
        {
            get => this.testId;
        }

        public int StepOrder
        {
            get => this.stepOrder;
        }

        public Test TargetTest
        {
            get => this.targetTest;
        }

        public AutomationStep TargetStep
        {
            get => this.targetStep;
        }

        /// <summary>
        /// Whether the test and the step were found in the project.
        /// </summary>
        public bool Initialized
        {
            get => this.targetTest != null && this.targetStep != null;
        }

        /// <summary>
        /// Why the update could not be applied, or "Applied!".
        /// </summary>
        public string ApplyError { get; set; }

        public abstract string UpdateTypeDescription { get; }

        public abstract void ApplyUpdate();

        /// <summary>
        /// Finds the test by its id and its step by its order in the project.
        /// </summary>
        public void InitializeTestAndStep(Project project)
        {
            this.targetTest = project.DataManager.ProjectModule.GetTest(this.testId, true) as Test;
            if (this.targetTest == null)
            {
                this.ApplyError = string.Format("Test '{0}' was not found in the project.", this.testId);
                return;
            }

            this.targetStep = this.targetTest.Steps.OfType<AutomationStep>().FirstOrDefault(s => s.Order == this.stepOrder);
            if (this.targetStep == null)
            {
                this.ApplyError = string.Format("Step {0} was not found in test '{1}'.", this.stepOrder, this.targetTest.Name);
            }
        }
    }
}
