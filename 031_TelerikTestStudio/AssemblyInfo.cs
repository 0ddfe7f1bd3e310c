using System.Runtime.CompilerServices;

// The base UI's ModalWindow (009/BaseUI) shows a dialog's content and follows its internal events: the buttons it turns
// on or off, its title, and the answer it gives as a button would.
[assembly: InternalsVisibleTo("Telerik.TestStudio.BaseUI")]
