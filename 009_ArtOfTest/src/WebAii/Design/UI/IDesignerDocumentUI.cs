/*
 * Contract for a designer document's UI: a read-only title and two hooks that receive a prompt's
 * DialogResult.
 */
using System.Xml.Schema;

using System.Windows.Forms;

namespace ArtOfTest.WebAii.Design.UI
{
    internal interface IDesignerDocumentUI
    {
        bool OnPrePrompt(DialogResult prompt);

        void OnPostPrompt(DialogResult prompt, bool closeCancelled);

        string Title { get; }
    }

}
