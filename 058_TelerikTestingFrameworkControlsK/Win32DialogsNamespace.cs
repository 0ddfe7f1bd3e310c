// Until the dialogs area of part 043 (ArtOfTest.WebAii.Win32.Dialogs) joins its build: declares that namespace,
// which these wrappers name in a using line (none of their code uses a dialog). Empty; drop it when 043 declares
// the namespace.
namespace ArtOfTest.WebAii.Win32.Dialogs
{
}
