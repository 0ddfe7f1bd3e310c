/*
 * Provides the base for verification steps that can also serve as waits by polling their own
 * Verify method until it passes or the wait gives up. Whether a descriptor can wait depends only
 * on whether the concrete subclass implements ISync, which every constructor and deserialization
 * capture into the same field. PerformWait builds a WaitSync from Timeout and CheckInterval and
 * repeatedly runs a predicate that reloads the DOM, refreshes targets and calls Verify. A failed
 * wait rethrows the last VerificationException recorded by the predicate when there is one.
 * SetRole refuses the Wait role to descriptors without ISync.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Threading;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Synchronization;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.Design.Exceptions;

namespace ArtOfTest.WebAii.Design.Extensibility.Descriptors
{
    [Serializable]
    [DataContract(
        Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0",
        IsReference = false)]
    public abstract class VerificationDescriptor : AutomationDescriptor
    {
        private ISync _sync;
        /// <summary>
        /// With these defaults, 10 * 1000 and a check every 500 give roughly 20 polls before a wait
        /// fails.
        /// </summary>
        private int _timeout = 10 * 1000;
        private int _checkInterval = 500;

        private VerificationException _lastException = null;

        public VerificationDescriptor()
		{
            _sync = this as ISync;
		}

        /// <summary>
        /// Deserialization runs no constructor, so the ISync capture is repeated here; without it
        /// SupportsWait would read false and SetRole would reject Wait on restored descriptors.
        /// </summary>
        [OnDeserializing()]
        private void OnDeserializing(StreamingContext sc)
        {
            _sync = this as ISync;
        }

        public VerificationDescriptor(string name, Element target) : base(name, target)
        {
            _sync = this as ISync;
        }

        public VerificationDescriptor(string names, params Element[] targets)
            : base(names, targets)
        {
            _sync = this as ISync;
        }

        [Category("Wait")]
        [Description("Whether this verification supports wait too.")]
        public bool SupportsWait
        {
            get
            {
                return _sync != null;
            }
        }

        [Browsable(false)]
        public ISync Sync
        {
            get { return _sync; }
        }

        [Category("Wait")]
        [Description("The wait time out when acting as a wait")]
        [DataMember(Name = "Timeout")]
        public virtual int Timeout
        {
            get { return _timeout; }
            set
            {
                _timeout = value;
                OnPropertyChanged("Timeout");
            }
        }

        [Category("Wait")]
        [Description("The check interval when acting as a wait")]
        [DataMember(Name="CheckInterval")]
        public virtual int CheckInterval
        {
            get { return _checkInterval; }
            set
            {
                _checkInterval = value;
                OnPropertyChanged("CheckInterval");
            }
        }

        public abstract void Verify(Browser targetBrowser);

        protected void PerformWait(Browser browser)
        {
            PerformWait(browser, Timeout, CheckInterval);

        }

        private void PerformWait(Browser browser, int timeout, int checkInterval)
        {
            WaitSync sync = new WaitSync(timeout, checkInterval);

            // Polls PerformWaitPredicate with the browser passed as its argument until the
            // predicate returns true or the timeout runs out.
            sync.For(new Predicate<object>(PerformWaitPredicate), false, (object)browser, timeout);

            if (sync.SyncWaitResult.ResultType != WaitResultType.Success)
            {
                string msg = string.Format("Wait failed for '{0}'. Reason:'{1}', Error:'{2}'",
                    FriendlyDescription,
                    sync.SyncWaitResult.ResultType,
                    sync.SyncWaitResult.Error);

                // The exception stored by the predicate carries the verification's own failure
                // detail; msg is used only when no check threw one.
                if (_lastException != null)
                    throw _lastException;

                throw new VerificationException(browser, this, msg, "N/A", "N/A");
            }
        }

        private bool PerformWaitPredicate(object o)
        {
            bool returnValue = false;
            try
            {
                Browser b = o as Browser;

                b.RefreshDomTree();

                // ExistsVerificationDescriptor skips the per-target refresh; every other
                // descriptor refreshes each target against the newly loaded DOM before Verify
                // runs.
                if (!(this is IntrinsicTranslators.Descriptors.ExistsVerificationDescriptor))
                {
                    foreach (Element ele in Targets.Values)
                    {
                        ele.Refresh(false);
                    }
                }

                // Verify reports failure by throwing, so reaching the next line means this poll
                // passed and the wait can end.
                Verify(b);
                
                returnValue = true;
            }
            catch (VerificationException vex)
            {
                // Only a VerificationException counts as a failed poll here; it is marked as a
                // wait failure when this step is a Wait, then kept for PerformWait.
                if (_type == AutomationDescriptorType.Wait)
                    vex.SetAsWait();

                _lastException = vex;
                returnValue = false;
            }
            return returnValue;
        }

        protected string GetDescriptionPrefix()
        {
            if (StepType == AutomationDescriptorType.Wait)
                return "Wait for";
            else
                return "Verify";

        }

        public void SetRole(VerificationDescriptorRole role)
        {
            // Only the Wait role needs ISync; every other role goes straight to InitType, followed
            // by a Role change notification.
            if (_sync == null &&
                role == VerificationDescriptorRole.Wait)
                throw new ArgumentException("Verification descriptor does not implement ISync interface. It can not be assigned a Sync role.");


            InitType(role);
            OnPropertyChanged("Role");

        }

    }
}
