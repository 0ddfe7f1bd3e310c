/*
 * Stands in for the recording host by writing each host call as a line of text to a debug output
 * form, and sends the process's Trace output to the same form. The constructor shows the form and
 * adds an InlineTraceListener to Trace.Listeners, so any trace message is routed through
 * WriteToOut. WriteToOut moves work to the form's UI thread with BeginInvoke when it is called
 * from another thread. The query methods return fixed answers: the surface is visible, the state
 * is Idle, the host type is DesignCanvas, and the settings and lists are new and empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.Common.Design.UI.RecordingSurface;
using ArtOfTest.WebAii.Design.UI.RecordingSurface;

namespace ArtOfTest.WebAii.Design.RemoteRecorder
{
    /// <summary>
    /// THIS CLASS WILL BE USED FOR LOCAL TESTING AND DEBUGGING ONLY - IT IS A DUMMY CLASS ACTING LIKE THE REAL RECORDERHOST
    /// </summary>
    public class ProxyRecordingHost : IHtmlRecorderHost
    {
        #region Constructors

        public ProxyRecordingHost(DebugOuput form)
        {
            _outputForm = form;
            _outputForm.Show();
            _outputForm.Refresh();
            // Trace.Listeners is process-wide, so once this is added every Trace.Write or
            // Trace.WriteLine, from any thread, also appends to the form.
            _traceListener = new InlineTraceListener(this);
            Trace.Listeners.Add(_traceListener);
        }

        #endregion Constructors

        #region Fields

        private DebugOuput _outputForm;
        private InlineTraceListener _traceListener;

        #endregion Fields

        #region Methods

        public void DebugPrint(string message)
        {
            // Unlike WriteToOut, this does not check InvokeRequired, so it must be called on the
            // form's UI thread.
            _outputForm.richTextBox1.AppendText("DebugPrint :: " + message + "\r\n");
        }

        public bool IsRecordingSurfaceVisible()
        {
            return true;
        }

        public void RecordDescriptorsInProject(AutomationDescriptor[] descriptors,
            bool requiresConfirmation, Rectangle[] locations)
        {
            // Only the first descriptor is shown, and First() throws on an empty array; for
            // example, with requiresConfirmation true this prints "Record [<description>
            // (pending)]".
            WriteToOut($"Record [{descriptors.First().FriendlyDescription}" +
                              $"{(requiresConfirmation ? " (pending)" : "")}]");
        }

        public void ConfirmPendingRecord()
        {
            WriteToOut("Confirm pending AutomationDescriptor");
        }

        public void AbortPendingRecord()
        {
            WriteToOut("Abort pending AutomationDescriptor");
        }

        public void AddIndependentElement(ElementDescriptor element)
        {
            WriteToOut($"Add an Independent Element: {element.ToString()}.");
        }

        public void Log(Common.Design.LogEntry entry)
        {
            // The message already ends in "\r\n" and WriteToOut adds another, so each log entry is
            // followed by a blank line.
            WriteToOut("Log: " + entry.Message + "\r\n");
        }

        public void RegisterInstance(int instanceId, TestType type)
        {
            WriteToOut("RegisterInstance:" + instanceId.ToString() +", " + type.ToString());
        }

        public HostPopupAnticipateState GetAnticipateState()
        {
            return HostPopupAnticipateState.Idle;
        }

        public void SetAnticipateState(HostPopupAnticipateState state)
        {
        }

        public UserSettings GetUserSettings()
        {
            return new UserSettings();
        }

        public List<string> GetDisabledTranslatorGroupNames()
        {
            return new List<string>();
        }

        public HostType GetHostType()
        {
            return HostType.DesignCanvas;
        }

        public List<string> GetSerializableTypes()
        {
            return new List<string>();
        }

        public void BringHostToFront()
        {
            _outputForm.BringToFront();
        }

        /// <summary>
        /// A call from another thread re-posts itself with BeginInvoke, which does not block the
        /// caller; the posted call then runs on the UI thread, where InvokeRequired is false. A
        /// Win32Exception from AppendText is ignored, so that message is dropped.
        /// </summary>
        private void WriteToOut(string msg)
        {
            if (_outputForm.InvokeRequired)
            {
                _outputForm.BeginInvoke(new Action(() => WriteToOut(msg)));
                return;
            }
            try
            {
                _outputForm.richTextBox1.AppendText($"{msg}\r\n");
            }
            catch (Win32Exception)
            {
            }
        }

        #endregion Methods

        #region Nested Types

        /// <summary>
        /// Both Write and WriteLine wrap the text as "[Trace:...]" and pass it to WriteToOut, which
        /// ends each line itself, so partial Write fragments each land on their own line.
        /// </summary>
        public class InlineTraceListener : TraceListener
        {
            #region Fields

            private ProxyRecordingHost _host;

            #endregion Fields

            #region Constructors

            public InlineTraceListener(ProxyRecordingHost host)
            {
                _host = host;
            }

            #endregion Constructors

            #region Methods

            public override void Write(string message)
            {
                _host.WriteToOut($"[Trace:{message}]");
            }

            public override void WriteLine(string message)
            {
                _host.WriteToOut($"[Trace:{message}]");
            }

            #endregion Methods
        }

        #endregion Nested Types
    }
}
