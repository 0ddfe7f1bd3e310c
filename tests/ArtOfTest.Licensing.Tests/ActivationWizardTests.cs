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
        private readonly RefusingActivationServer server = new RefusingActivationServer("http://127.0.0.1:47311/");
        private readonly ActivationForm form = new ActivationForm(ProductId);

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

        public void Dispose()
        {
            this.form.Dispose();
            this.server.Dispose();
        }
    }
}
