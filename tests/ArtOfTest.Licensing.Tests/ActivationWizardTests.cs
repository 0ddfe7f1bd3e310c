using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using ActivationServer.StandIn;
using ArtOfTest.Licensing;
using Xunit;

namespace ArtOfTest.Licensing.Tests
{
    // The wizard runs under Xvfb with the refusing activation/trial stand-in on the address of its
    // Properties/Resources.resx. Each test opens the form as the product would and clicks through one path.
    public class ActivationWizardTests : IDisposable
    {
        private const int ProductId = 3;
        private readonly ActivationForm form = new ActivationForm(ProductId);
        private readonly RefusingActivationServer server = new RefusingActivationServer("http://127.0.0.1:47311/");

        public ActivationWizardTests()
        {
            this.form.Show();
            this.PumpUntil(() => this.form.CurrentState != null && this.form.Visible);
        }

        private void PumpUntil(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.ElapsedMilliseconds < 30000, "the wizard did not get there in time");
                Application.DoEvents();
            }
        }

        private static string Refusal(string operation)
        {
            return RefusingActivationServer.Refusal(operation);
        }

        [Fact]
        public void Starts_on_the_choice_page_showing_the_trial_services_refusal()
        {
            Assert.IsType<Initial>(this.form.CurrentState);
            Assert.False(this.form.btnBack.Enabled);
            Assert.Equal("The trial service refused: " + Refusal("ITrialService/IsNewTrial"), this.form.lblNumberOfTrialDays.Text);
            Assert.Equal(TrialState.New, this.form.TrialInfo.State);
        }

        private void ChooseAndGoOn(RadioButton choice)
        {
            choice.Checked = true;
            this.form.btnNext.PerformClick();
        }

        private void ActivateOnline(string key)
        {
            this.ChooseAndGoOn(this.form.radioActivate);
            Assert.IsType<Activate>(this.form.CurrentState);
            this.form.txtActivationKey.Text = key;
            this.form.btnNext.PerformClick();
        }

        [Fact]
        public void Online_activation_ends_on_the_failure_page_with_the_activation_servers_refusal()
        {
            this.ActivateOnline("ABCDE-12345-FGHIJ-67890-KLMNO");
            this.PumpUntil(() => this.form.CurrentState is ActivationFailure);

            Assert.Equal(Refusal("IActivations/ActivateProduct"), this.form.lblActivationFailureResultText.Text);
            Assert.Contains("IActivations/ActivateProduct", this.server.Operations);
            Assert.False(Directory.Exists(License.LicenseFolder) && Directory.GetFiles(License.LicenseFolder, "ABCDE-*").Length > 0);
        }

        [Fact]
        public void An_incomplete_activation_key_keeps_the_wizard_on_the_key_page()
        {
            this.ActivateOnline("ABCDE-12345");

            Assert.IsType<Activate>(this.form.CurrentState);
            Assert.DoesNotContain("IActivations/ActivateProduct", this.server.Operations);
        }

        [Fact]
        public void Without_an_activation_server_the_failure_page_says_it_could_not_be_reached()
        {
            this.server.Dispose();
            this.ActivateOnline("ABCDE-12345-FGHIJ-67890-KLMNO");
            this.PumpUntil(() => this.form.CurrentState is ActivationFailure);

            Assert.Equal(ArtOfTest.Licensing.Properties.Resources.NoInternetError, this.form.lblActivationFailureResultText.Text);
        }

        [Fact]
        public void After_the_refusal_the_offline_request_names_this_machine_the_key_and_the_product()
        {
            this.ActivateOnline("ABCDE-12345-FGHIJ-67890-KLMNO");
            this.PumpUntil(() => this.form.CurrentState is ActivationFailure);
            this.form.btnNext.PerformClick();

            string request = Encoding.UTF8.GetString(Convert.FromBase64String(this.form.txtManualActivationKey.Text));
            string machineId = License.GetSerial((Environment.SystemDirectory + Path.DirectorySeparatorChar)[0].ToString());
            Assert.Equal("<ActivationRequest MachineID=\"" + machineId + "\" ActivationKey=\"ABCDE-12345-FGHIJ-67890-KLMNO\" ProductID=\"3\" />", request);
            Assert.Equal("Finish", this.form.btnCancel.Text);
            Assert.False(this.form.btnNext.Enabled);
        }

        [Theory]
        [InlineData(null, "Please select an existing license file.")]
        [InlineData("<License ProductID=\"3\" />", "The license file could not be verified.")]
        [InlineData("not xml", "The selected file is not a license file.")]
        public void A_licence_file_that_does_not_verify_is_refused(string content, string error)
        {
            string file = Path.Combine(Path.GetTempPath(), "licence-" + Guid.NewGuid().ToString("N") + ".bin");
            if (content != null)
            {
                File.WriteAllText(file, content);
            }

            try
            {
                this.ChooseAndGoOn(this.form.radioInstallLicenseFile);
                this.form.txtFileLocation.Text = file;
                this.form.btnNext.PerformClick();

                Assert.IsType<pLicenseFile>(this.form.CurrentState);
                Assert.Equal(error, this.form.lblError.Text);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void Starting_a_trial_returns_to_the_choice_page_with_the_trial_services_refusal()
        {
            this.ChooseAndGoOn(this.form.radioTrial);
            Assert.IsType<TrialActivate>(this.form.CurrentState);
            this.form.txtEmailAddress.Text = "someone@example.com";
            this.form.btnNext.PerformClick();

            Assert.IsType<Initial>(this.form.CurrentState);
            Assert.Equal("The trial service refused: " + Refusal("ITrialService/GetTrialEndDate"), this.form.lblNumberOfTrialDays.Text);
            Assert.DoesNotContain("ITrialService/AddNewTrial", this.server.Operations);
        }

        [Fact]
        public void Cancel_closes_the_wizard_from_any_page()
        {
            this.ChooseAndGoOn(this.form.radioActivate);
            this.form.btnCancel.PerformClick();
            this.PumpUntil(() => !this.form.Visible);

            Assert.True(this.form.IsDisposed);
        }

        public void Dispose()
        {
            this.form.Dispose();
            this.server.Dispose();
        }
    }
}
