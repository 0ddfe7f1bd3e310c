/*
 * Declares an empty class whose only content is a fixed COM Guid.
 */
using System.Runtime.InteropServices;

namespace Telerik.JustMock.VS.Async
{
    [Guid("92826CF5-812A-4f7d-82A4-31096AFAA915")]
    class TelerikProjectFactory
    {
    }
}
