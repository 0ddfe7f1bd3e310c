using System;
using System.IO;
using System.Net;
using System.Text;
using Tests.Shared;
using ArtOfTest.WebAii.Chromium.Tests;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Win32.Dialogs;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchProviders;
using Xunit;

namespace ArtOfTest.WebAii.Dialogs.Tests
{
    // A page whose buttons open an alert, a confirm and a prompt and write what came back into
    // the page, whose link downloads a file and whose file input opens a file chooser; the dialog monitor of the fixture's manager hands each dialog to the handler added.
    public class DialogTests : IClassFixture<ChromiumFixture>, IDisposable
    {
        private const string Page =
            "<html><body>" +
            "<button id='alert' onclick=\"alert('Hello'); document.getElementById('result').textContent = 'after alert'\">Alert</button>" +
            "<button id='confirm' onclick=\"document.getElementById('result').textContent = 'confirm ' + confirm('Sure?')\">Confirm</button>" +
            "<button id='prompt' onclick=\"document.getElementById('result').textContent = 'prompt ' + prompt('Name?', 'nobody')\">Prompt</button>" +
            "<a id='download' href='download.txt' download='download.txt'>Download</a>" +
            "<input type='file' id='file'>" +
            "<p id='result'>none</p>" +
            "</body></html>";

        private readonly ChromiumFixture _fixture;
        private readonly Browser _browser;
        private readonly DialogMonitor _monitor;
        private readonly UnexpectedDialogAction _unexpectedDialogAction;

        public DialogTests(ChromiumFixture fixture)
        {
            _fixture = fixture;
            _browser = fixture.Browser;
            _monitor = fixture.Manager.DialogMonitor;
            _unexpectedDialogAction = fixture.Manager.Settings.UnexpectedDialogAction;
            _browser.NavigateTo(_fixture.AddPage("dialogs.html", Page));
            _monitor.Start();
        }

        public void Dispose()
        {
            _monitor.Stop();
            foreach (IDialog dialog in _monitor.Dialogs)
            {
                _monitor.RemoveDialog(dialog);
            }
            _fixture.Manager.Settings.UnexpectedDialogAction = _unexpectedDialogAction;
        }

        private string ClickAndRead(string button)
        {
            _browser.Actions.Click(_browser.Find.ById(button));
            _browser.RefreshDomTree();
            return _browser.Find.ById("result").InnerText;
        }

        [Fact]
        public void An_alert_is_accepted_by_the_alert_handler()
        {
            AlertDialog alert = AlertDialog.CreateAlertDialog(_browser, DialogButton.OK);
            _monitor.AddDialog(alert);

            Assert.Equal("after alert", ClickAndRead("alert"));
            alert.WaitUntilHandled(10000);
            Assert.Equal(DialogCurrentState.Handled, alert.CurrentState);
            Assert.Equal(1, alert.HandleCount);
        }

        [Theory]
        [InlineData(DialogButton.OK, "confirm true")]
        [InlineData(DialogButton.CANCEL, "confirm false")]
        public void A_confirm_is_answered_with_the_handler_s_button(DialogButton button, string expected)
        {
            ConfirmDialog confirm = ConfirmDialog.CreateConfirmDialog(_browser, button);
            _monitor.AddDialog(confirm);

            Assert.Equal(expected, ClickAndRead("confirm"));
            confirm.WaitUntilHandled(10000);
        }

        [Theory]
        [InlineData(DialogButton.OK, "prompt Chromium")]
        [InlineData(DialogButton.CANCEL, "prompt null")]
        public void A_prompt_is_answered_with_the_handler_s_text_or_dismissed(DialogButton button, string expected)
        {
            BaseDialog prompt = PrompDialogFactory.CreateDialog(_browser, button, "Chromium");
            _monitor.AddDialog(prompt);

            Assert.Equal(expected, ClickAndRead("prompt"));
            prompt.WaitUntilHandled(10000);
        }

        [Fact]
        public void A_dialog_that_no_handler_matches_is_dismissed_as_unexpected()
        {
            // The alert handler added does not match a confirm.
            AlertDialog alert = AlertDialog.CreateAlertDialog(_browser, DialogButton.OK);
            _monitor.AddDialog(alert);
            _fixture.Manager.Settings.UnexpectedDialogAction = UnexpectedDialogAction.HandleAndContinue;

            Assert.Equal("confirm false", ClickAndRead("confirm"));
            Assert.Equal(0, alert.HandleCount);
            Assert.Throws<TimeoutException>(() => alert.WaitUntilHandled(200));
        }

        [Fact]
        public void A_custom_handler_is_refused_for_a_DevTools_managed_browser_and_the_dialog_is_still_answered()
        {
            bool called = false;
            ConfirmDialog confirm = ConfirmDialog.CreateConfirmDialog(_browser, DialogButton.OK);
            confirm.HandlerDelegate = d => called = true;
            _monitor.AddDialog(confirm);

            Assert.Equal("confirm true", ClickAndRead("confirm"));
            // The dialog is answered before the handler is marked, so the wait comes first.
            InvalidOperationException error = Assert.Throws<InvalidOperationException>(() => confirm.WaitUntilHandled(2000));
            Assert.Contains("not supported by headless browsers", error.Message);
            Assert.False(called);
            Assert.Equal(DialogCurrentState.InError, confirm.CurrentState);
        }

        [Fact]
        public void A_download_is_saved_at_the_path_given_to_the_download_handler()
        {
            _fixture.AddPage("download.txt", "Downloaded");
            // Under the fixture's folder, which goes with the fixture.
            string path = Path.Combine(_fixture.Root, "saved", "download.txt");
            DownloadDialogsHandler handler = new DownloadDialogsHandler(_browser, DialogButton.SAVE, path, _fixture.Manager.Desktop);

            _browser.Actions.Click(_browser.Find.ById("download"));
            handler.WaitUntilHandled(15000);

            Assert.Equal("Downloaded", File.ReadAllText(path));
        }

        [Theory]
        [InlineData(DialogButton.OPEN, "upload.txt")]
        [InlineData(DialogButton.CANCEL, "")]
        public void A_file_chooser_gets_the_upload_handler_s_file_or_none(DialogButton button, string expected)
        {
            // Under the fixture's folder, which goes with the fixture.
            string path = Path.Combine(_fixture.Root, "upload.txt");
            File.WriteAllText(path, "Uploaded");
            FileUploadDialog upload = new FileUploadDialog(_browser, path, button);
            _monitor.AddDialog(upload);

            _browser.Actions.Click(_browser.Find.ById("file"));
            upload.WaitUntilHandled(10000);

            Assert.Equal(DialogCurrentState.Handled, upload.CurrentState);
            Assert.Equal(expected, _browser.Actions.InvokeScript("Array.prototype.map.call(document.getElementById('file').files, function (f) { return f.name; }).join()"));
        }

        [Theory]
        [InlineData(DialogButton.OK, "Basic dXNlcjpzZWNyZXQ=")]
        [InlineData(DialogButton.CANCEL, "")]
        public void An_HTTP_log_on_is_answered_with_the_handler_s_user_and_password_or_cancelled(DialogButton button, string expected)
        {
            // A page on 127.0.0.1 that asks for a log-on until a request carries one, and shows it (a
            // cancelled log-on shows the refusal's page, with none).
            HttpListener server = new HttpListener();
            string url = "http://127.0.0.1:" + ChromiumHost.FreePort() + "/";
            server.Prefixes.Add(url);
            server.Start();
            server.BeginGetContext(AskForLogOn, server);
            try
            {
                LogonDialog logOn = LogonDialog.CreateLogonDialog(_browser, "user", "secret", button);
                _monitor.AddDialog(logOn);

                _browser.NavigateTo(url);
                logOn.WaitUntilHandled(10000);
                _browser.RefreshDomTree();
                Assert.Equal(expected, _browser.Find.ById("result").InnerText);
            }
            finally
            {
                server.Close();
            }
        }

        private static void AskForLogOn(IAsyncResult result)
        {
            HttpListener server = (HttpListener)result.AsyncState;
            try
            {
                HttpListenerContext context = server.EndGetContext(result);
                server.BeginGetContext(AskForLogOn, server);
                string authorization = context.Request.Headers["Authorization"];
                if (authorization == null)
                {
                    context.Response.StatusCode = 401;
                    context.Response.AddHeader("WWW-Authenticate", "Basic realm=\"tests\"");
                }
                byte[] body = Encoding.UTF8.GetBytes("<html><body><p id='result'>" + authorization + "</p></body></html>");
                context.Response.ContentType = "text/html; charset=utf-8";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
            catch (Exception)
            {
                // The server stopped.
            }
        }

        [Fact]
        public void Handlers_check_the_dismiss_button()
        {
            Assert.Throws<ArgumentException>(() => AlertDialog.CreateAlertDialog(_browser, DialogButton.CANCEL));
            Assert.Throws<ArgumentException>(() => ConfirmDialog.CreateConfirmDialog(_browser, DialogButton.SAVE));
            Assert.Throws<ArgumentException>(() => OnBeforeUnloadDialog.CreateOnBeforeUnloadDialog(_browser, DialogButton.OPEN));
            Assert.Throws<ArgumentException>(() => LogonDialog.CreateLogonDialog(_browser, "user", "secret", DialogButton.RUN));
            Assert.Throws<ArgumentException>(() => new FileUploadDialog(_browser, "/tmp/upload.txt", DialogButton.OK));
        }
    
        [Fact]
        public void The_dialog_match_plug_in_beside_the_framework_is_handed_to_the_dialogs_added()
        {
            AlertDialog alert = AlertDialog.CreateAlertDialog(_browser, DialogButton.OK);
            _monitor.AddDialog(alert);

            IDialogMatchProvider provider = alert.DialogMatchProvider;
            Assert.Same(_monitor.DialogMatchProvider, provider);
            Assert.Equal("Telerik.TestStudio.DialogMatches", provider.GetType().Assembly.GetName().Name);
            // It holds matches for the browsers that are windows; a DevTools-managed one has none.
            Assert.Null(provider.CreateDialogMatch<IAlertDialogMatch>(BrowserType.ChromeHeadless, null));
        }
    }
}
