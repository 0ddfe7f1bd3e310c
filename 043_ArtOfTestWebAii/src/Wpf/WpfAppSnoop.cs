/*
 * A hidden Windows Forms window collects process IDs that other processes report as WPF
 * applications. Each WM_COPYDATA message tagged in wParam with a registered ID is read as a PID in
 * dwData plus the string in lpData, and the pair is appended to the list exposed by WpfApps.
 * Callers read that list to consume the entries. ProcessViewModel separately holds display text, a
 * process ID and a path.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Win32;
using NativeMethods = ArtOfTest.Common.Win32.NativeMethods;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

namespace ArtOfTest.WebAii.Wpf
{
    class ProcessViewModel : System.ComponentModel.INotifyPropertyChanged
    {
        public string DisplayText { get; set; }

        public int ProcessID { get; set; }

        public string FullPath { get; set; }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propName));
        }
    }


    /// <summary>
    /// Non-UI class to listen for new WPF process IDs.
    /// </summary>
    class WpfAppSnoop : Form
    {
        public WpfAppSnoop()
        {
            // This ensures that the window NEVER appears:
            this.Visible = false;
        }

        /// <summary>
        /// RegisterWindowMessage returns the same ID for the same string in every process of the
        /// session, so the sender and this window agree on the tag without sharing a constant.
        /// </summary>
        static readonly uint 
            QueryWpfNewProcessMsg = NativeMethods.User32.RegisterWindowMessage("ArtOfTest.Connector.QueryWpfNewProcessMsg");

        private List<MutableTuple<Process, string>> _wpfApps
            = new List<MutableTuple<Process, string>>();

        public List<MutableTuple<Process, string>> WpfApps
        {
            get { return _wpfApps; }
        }

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case NativeMethods.User32.WM_COPYDATA:

                    // WM_COPYDATA from any other sender fails this check and is only logged.
                    if (m.WParam.ToInt32() == QueryWpfNewProcessMsg)
                    {
                        // If this type of message arrives, let's enqueue the PID for retrieval
                        // by the Snoop().
                        NativeMethods.COPYDATASTRUCT cds = default(NativeMethods.COPYDATASTRUCT);
                        
                        Type t = cds.GetType();
                        // The data lParam points to is only valid while this message is handled,
                        // so it is copied into a managed struct at once.
                        cds = (NativeMethods.COPYDATASTRUCT)m.GetLParam(t);

                        int pid = cds.dwData.ToInt32();
                        TraceInfo.Framework.WriteLine("Received WM_COPYDATA: COPYDATASTRUCT.dwData reports PID {0} as a WPF application.", pid);

                        // GetProcessById throws if that PID is no longer running when the message
                        // arrives.
                        _wpfApps.Add(new MutableTuple<Process, string>(Process.GetProcessById(pid), cds.lpData));
                    }
                    else
                    {
                        TraceInfo.Error.WriteLine("Received WM_COPYDATA but (wParam != QueryWpfNewProcess).");
                    }

                    break;
                default:
                    // Every other message goes to the base form so the window keeps working
                    // normally.
                    base.WndProc(ref m);
                    break;
            }
        }
    }
}
