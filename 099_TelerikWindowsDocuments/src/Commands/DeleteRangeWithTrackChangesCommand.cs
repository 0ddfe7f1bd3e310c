/*
 * Declares a command class with no members and no base type.
 */
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Selection;

namespace Telerik.Windows.Documents.Commands
{
    class DeleteRangeWithTrackChangesCommand
    {

    }
}
