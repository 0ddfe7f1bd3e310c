/*
 * Carries a window handle, a tag and a process id as a serializable pipe command. The values are
 * set only in the constructor and exposed through read-only properties.
 */
using System;

namespace ArtOfTest.WebAii.Messaging.Process
{
    /// <summary>
    /// Needed so the command can be turned into bytes and rebuilt on the other end of the pipe.
    /// </summary>
    [Serializable]
    internal class ReportNewWindowCommand : PipeCommand
    {
        IntPtr _hwnd;
        string _tag;
        int _pid;

        public ReportNewWindowCommand(IntPtr hwnd, string tag, int pid)
        {
            _hwnd = hwnd;
            _tag = tag;
            _pid = pid;
        }

        public IntPtr Hwnd
        {
            get { return _hwnd; }
        }

        public string Tag
        {
            get { return _tag; }
        }

        public int Pid
        {
            get { return _pid; }
        }
    }
}
