/*
 * A process-wide singleton holds one flag that starts true. The entry-point template wizard clears
 * it when a run starts and sets it again after adding the generated project. Every read and write
 * of the flag happens under a shared lock.
 */
namespace Telerik.JustMock.VS.VSTemplateWizard
{
    public class SolutionEventsSynchronizer
    {
        private static readonly SolutionEventsSynchronizer instance;
        /// <summary>
        /// Static lock object, shared by the single instance's getter and setter.
        /// </summary>
        private static readonly object synchObject;
        private bool shouldHandleSoulutionOpenedEvent;

        static SolutionEventsSynchronizer()
        {
            instance = new SolutionEventsSynchronizer();
            synchObject = new object();
        }

        private SolutionEventsSynchronizer()
        {
            this.shouldHandleSoulutionOpenedEvent = true;
        }

        public static SolutionEventsSynchronizer Instance
        {
            get { return instance; }
        }

        public bool ShouldHandleSoulutionOpenedEvent
        {
            get
            {
                lock (synchObject)
                {
                    return this.shouldHandleSoulutionOpenedEvent;
                }
            }

            set
            {
                lock (synchObject)
                {
                    this.shouldHandleSoulutionOpenedEvent = value;
                }
            }
        }
    }
}
