using System.Windows.Forms;

namespace Telerik.TestingFramework.WinForms
{
    public static class WinFormsExtensions
    {
        /// <summary>
        /// The form that holds the control (the control itself when it is a form); null when it
        /// is on none.
        /// </summary>
        public static Form GetParentForm(this Control control)
        {
            return control.FindForm();
        }
    }
}
