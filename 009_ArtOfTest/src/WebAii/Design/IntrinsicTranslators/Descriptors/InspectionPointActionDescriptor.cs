/*
 * A pause step that opens a modal DOM explorer for the automation host during test execution and
 * blocks until that window finishes. Execute runs the window on a new STA thread and waits on an
 * AutoResetEvent, which the thread sets in its finally block. The step therefore returns whether
 * the window closes normally or throws. It cannot be converted to code and has no element waits.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows.Threading;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.UI;
using Telerik.TestStudio.BaseUI.UI;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    [Serializable]
    [DataContract(Namespace = "http://designcanvas.example/schemas/WebAiiDesignCanvas/2.0.0")]
    internal class InspectionPointActionDescriptor : ActionDescriptor
    {
        public InspectionPointActionDescriptor()
        {
        }

        public override void Execute(IAutomationHost host)
        {
            // Set in the finally block so that the WaitOne below returns even when building or
            // showing the explorer throws.
            AutoResetEvent signal = new AutoResetEvent(false);
            Thread t = new Thread(new ThreadStart(() =>
                {
                    try
                    {
                        // Captures the new thread's dispatcher so it can be shut down after
                        // ModalWindow.Show returns.
                        Dispatcher dispatcher = Dispatcher.CurrentDispatcher;
                        WpfDomExplorer ctl = new WpfDomExplorer(true);

                        ctl.Bind();

                        ctl.PopulateTree(host);

                        ModalWindow.Show(ctl,
                            null,
                            600,
                            800,
                            sizeToContent: true);
                        dispatcher.InvokeShutdown();
                    }
                    catch(Exception exp)
                    {
                        // Exceptions are reported to the execution trace and not rethrown, so
                        // Execute itself still returns normally.
                        TraceInfo.Execution.ReportException(exp);
                    }
                    finally
                    {
                        signal.Set();
                    }
                }
            ));
            // WPF controls need a single-threaded apartment, and the apartment state must be set
            // before Start.
            t.SetApartmentState(ApartmentState.STA);
            t.Start();

            // Blocks the calling thread, with no timeout, until the explorer thread signals.
            signal.WaitOne();
        }

        public override bool SupportsConvertToCode
        {
            get
            {
                return false;
            }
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
                return "Inspect Browser DOM at this point";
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
        public SearchElementOrderType SearchByImageFirst
        {
            get
            {
                return SearchElementOrderType.False;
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
        public override bool UseStepWaitOnElementsTimout
        {
            get
            {
                return false;
            }
        }

        [Browsable(false)]
        public override TechnologyType TechnologyType
        {
            get
            {
                return TechnologyType.Common;
            }
        }
    }
}
