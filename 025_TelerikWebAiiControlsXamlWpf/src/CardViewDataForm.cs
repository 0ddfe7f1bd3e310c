/*
 * Adds nothing to RadDataForm; it only gives the same wrapper a distinct type.
 */
namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using System.Runtime.CompilerServices;

    public class CardViewDataForm : RadDataForm
    {
        public CardViewDataForm()
        {
        }
    }
}
