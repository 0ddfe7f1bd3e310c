/*
 * Keeps one process-wide instance holding a single flag, which starts true and is read and written
 * under a static lock. EntryPointTemplateWizard sets it to false in RunStarted and back to true in
 * RunFinished.
 */
namespace Telerik.JustMock.VS.Async.VSTemplateWizard
{
    /// <summary>
    /// The purpose of this class is to synchronize (3rd party)
    /// EntryPointTemplateWizard and class SolutionEventsHandler.
    /// </summary>
    public class SolutionEventsSynchronizer
    {
        private static readonly SolutionEventsSynchronizer instance;
    
        private static readonly object synchObject;

        private bool shouldHandleSoulutionOpenedEvent;

        /// <summary>
        /// The lock object is created here, before any property access can reach it.
        /// </summary>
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
            get
            {
                return instance;
            }
        }

        public bool ShouldHandleSoulutionOpenedEvent
        {
            get
            {
                // The lock makes each read and write visible across threads. A read followed by a
                // write is still two separate steps.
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
