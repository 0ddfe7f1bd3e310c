using System;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using ArtOfTest.Licensing.TrialService;

namespace ArtOfTest.Licensing
{
    /// <summary>
    /// The trial of one product on this machine, as the trial service reports it. Until the service
    /// answers, the state stays New with no days, and Message says why.
    /// </summary>
    internal class Trial
    {
        private readonly int _productId;

        internal Trial(int productId)
        {
            _productId = productId;
            Refresh();
        }

        internal TrialState State { get; private set; }

        internal int DaysRemaining { get; private set; }

        /// <summary>
        /// Shown under the trial choice: days left, expiry, or why the service gave no answer.
        /// </summary>
        internal string Message { get; private set; }

        /// <summary>
        /// The binding of both services: SOAP over HTTP.
        /// </summary>
        internal static Binding GetBinding()
        {
            return new BasicHttpBinding();
        }

        private static string MachineId
        {
            get { return License.GetSerial((Environment.SystemDirectory + Path.DirectorySeparatorChar)[0].ToString()); }
        }

        private static TrialServiceClient CreateClient()
        {
            return new TrialServiceClient(GetBinding(), new EndpointAddress(Properties.Resources.TrialServiceUri));
        }

        /// <summary>
        /// Asks the trial service whether this machine's trial is new, running or expired.
        /// </summary>
        internal void Refresh()
        {
            State = TrialState.New;
            DaysRemaining = 0;
            Message = string.Empty;
            Call(client =>
            {
                if (client.IsNewTrial(MachineId, _productId))
                    return;
                DaysRemaining = client.GetTrialDaysRemaining(MachineId, _productId);
                State = DaysRemaining > 0 ? TrialState.Existing : TrialState.Expired;
                Message = State == TrialState.Existing
                    ? string.Format("({0} days left in trial)", DaysRemaining)
                    : "(trial expired: choose the trial to ask for an extension)";
            });
        }

        /// <summary>
        /// Starts a new trial for this machine, or asks for an extension of an expired one by the
        /// length of a new trial; then reads the trial again. False, with Message set, if the
        /// service refused.
        /// </summary>
        internal bool Start(string emailAddress)
        {
            TrialState before = State;
            bool done = Call(client =>
            {
                long endTicks = client.GetTrialEndDate(_productId);
                if (before == TrialState.Expired)
                    client.ExtendTrial(emailAddress, _productId, (new DateTime(endTicks) - DateTime.Now).Days);
                else
                    client.AddNewTrial(MachineId, _productId, emailAddress, endTicks);
            });
            if (!done)
                return false;
            Refresh();
            return State == TrialState.Existing;
        }

        private bool Call(Action<TrialServiceClient> call)
        {
            TrialServiceClient client = CreateClient();
            // The wizard calls from its UI thread, which waits here for the answer; Mono's HTTP client resumes some
            // of its awaits on the caller's synchronization context, which then never ran them, and the call hung
            // until its timeout. It runs without that context.
            SynchronizationContext context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            try
            {
                call(client);
                return true;
            }
            catch (FaultException ex)
            {
                Message = "The trial service refused: " + ex.Message;
                return false;
            }
            catch (Exception ex)
            {
                Message = Properties.Resources.NoInternetError + " (" + ex.Message + ")";
                return false;
            }
            finally
            {
                if (client.State != CommunicationState.Faulted)
                    client.Close();
                else
                    client.Abort();
                SynchronizationContext.SetSynchronizationContext(context);
            }
        }
    }
}
