using System.Windows.Forms;

namespace ArtOfTest.WebAii.Design.UI.TypeEditors
{
    /// <summary>
    /// Holds the modifier keys of a step's ModifierKeys property, the value the Modifier Keys Editor reads and writes.
    /// </summary>
    public class ModifierKeysWrapper
    {
        public ModifierKeysWrapper(Keys modifierKeys)
        {
            ModifierKeys = modifierKeys;
        }

        public Keys ModifierKeys { get; private set; }
    }
}
