using System;
using System.Windows.Forms;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Event args for the CloseUI event.
    /// </summary>
    public class DocumentUIClosedEventArgs : EventArgs
    {
		/// <summary>
		/// Set only in the constructor; Result has no setter, so handlers cannot change it.
		/// </summary>
		private DialogResult _result;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="result"></param>
        public DocumentUIClosedEventArgs(DialogResult result)
        {
			_result = result;
        }

        /// <summary>
        /// DialogResult with which the UI was closed.
        /// </summary>
        public DialogResult Result
        {
            get { return _result; }
        }
    }
}
