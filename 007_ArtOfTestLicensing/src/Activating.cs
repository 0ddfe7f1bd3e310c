/*
 * Drives the wizard's activating step. Entering it resets the progress bar and starts the form's
 * background worker, whose worker thread calls the activation web service with the machine serial,
 * the typed key and the product chosen by the license radio button. The outcome travels through
 * DoWork's Result to the completed handler, which either records the license and shows the success
 * state or puts the error text on the form and shows the failure state. All buttons stay disabled
 * while the call runs.
 */
using System;
using System.ServiceModel;
using System.ComponentModel;

namespace ArtOfTest.Licensing
{
    class Activating : WindowState
    {
        #region Construction
        internal Activating(ActivationForm form)
            : base(form)
        {
            // Each constructed instance adds its own handlers to the shared worker, so every
            // instance built on the same form would react to each run.
            ActivationForm.activationThread.RunWorkerCompleted += activationThread_RunWorkerCompleted;
            ActivationForm.activationThread.DoWork += activationThread_DoWork;
            ActivationForm.activationThread.ProgressChanged += activationThread_ProgressChanged;
        }
        #endregion

        #region WindowState members
        internal override void InitilizeState()
        {
            base.InitilizeState();
            // Resetting to 0 and stepping once shows movement at once; the worker's
            // ReportProgress(0) then steps again, because the handler ignores the reported
            // percentage.
            ActivationForm.activationProgress.Value = 0;
            ActivationForm.activationProgress.PerformStep();
            ActivationForm.activationThread.RunWorkerAsync();
        }

        void activationThread_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            ActivationForm.activationProgress.PerformStep();
        }

        void activationThread_DoWork(object sender, DoWorkEventArgs e)
        {
            StartActivation(e);
        }

        void activationThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // StartActivation sets Result on the success, failure and exception paths alike, so
            // the cast receives an ActivationResult.
            ActivationResult results = (ActivationResult)e.Result;

            if (results.Succeeded)
            {
                License.Activate(results);
                ActivationForm.ActivationSuccess.InitilizeState();
            }
            else
            {
                ActivationForm.lblActivationFailureResultText.Text = results.ErrorString;
                ActivationForm.ActivationFailure.InitilizeState();
            }
        }

        /// <summary>
        /// Runs on the worker thread and reads the key box and license radio button directly; its
        /// outcome reaches the UI only through args.Result.
        /// </summary>
        void StartActivation(DoWorkEventArgs args)
        {
            EndpointAddress httpAddress =
               new EndpointAddress(Properties.Resources.ActivationServiceUri);

            ActivationService.ActivationsClient activationService =
                new ArtOfTest.Licensing.ActivationService.ActivationsClient(Trial.GetBinding(), httpAddress);
            activationService.ClientCredentials.UserName.UserName = "ACTIVATION_USER_PLACEHOLDER";
            activationService.ClientCredentials.UserName.Password = "ACTIVATION_PASSWORD_PLACEHOLDER";

            string activationId = string.Empty;
            string errorString = string.Empty;
            ActivationForm.activationThread.ReportProgress(0);
            try
            {
                bool success = false;
                // The machine id is built from the system drive letter, e.g. "C" for
                // C:\Windows\system32; Mono on Unix has no system directory, and "/" stands for it.
                if (activationService.ActivateProduct(
                    out activationId,
                    out errorString,
                    License.GetSerial((Environment.SystemDirectory + System.IO.Path.DirectorySeparatorChar)[0].ToString()),
                    ActivationForm.txtActivationKey.Text,
                    ActivationForm.radioMachineLicense.Checked ? (int)ActivationService.Products.WebAiiDesignCanvasMachineV2 : (int)ActivationService.Products.WebAiiDesignCanvasServerV11))
                {
                    success = true;
                    args.Result = new ActivationResult(
                        activationId,
                        errorString,
                        success,
                        ActivationForm.txtActivationKey.Text);
                }
                else
                {
                    success = false;
                    args.Result = new ActivationResult(
                        activationId,
                        errorString,
                        success,
                        ActivationForm.txtActivationKey.Text);
                }
            }
            catch (Exception)
            {
                // Exceptions from the service call become a failed result carrying the no-internet
                // resource text, so the failure screen shows that message.
                args.Result = new ActivationResult(Properties.Resources.NoInternetError,
                    errorString,
                    false,
                    ActivationForm.txtActivationKey.Text);
            }
            finally
            {
                // A faulted channel is left unclosed, since Close on a faulted WCF client throws
                // and would escape the finally block.
                if (activationService.State != CommunicationState.Faulted)
                    activationService.Close();
            }

        }

        internal override void BringToFront()
        {
            ActivationForm.pActivating.BringToFront();
        }

        internal override void SetupButtons()
        {
            // Disabling all three buttons keeps the user on this step until the completed handler
            // moves to the success or failure state.
            ActivationForm.btnNext.Enabled = false;
            ActivationForm.btnBack.Enabled = false;
            ActivationForm.btnCancel.Enabled = false;
        }



        #endregion
    }
}
