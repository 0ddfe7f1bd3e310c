/*
 * Contract for an editor that changes a rule parameter's value, given a screen location for its
 * UI.
 */
using System.Drawing;

namespace ArtOfTest.Common.Design.Extensibility.Editors
{
    public interface ICustomParameterEditor
    {
        void EditValue(IRuleParameter parameter, Point preferredUILocation);
    }
}
