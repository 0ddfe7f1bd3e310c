using System.Security;
using System.Runtime.CompilerServices;

namespace ArtOfTest.Common.Design.Win32
{
}
