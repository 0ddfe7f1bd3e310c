/*
 * Empty type that the package's project factory registration refers to by type.
 */
namespace Telerik.JustMock.VS
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("92826CF5-812A-4f7d-82A4-31096AFAA915")]    
    internal class TelerikProjectFactory
    {
        public TelerikProjectFactory()
        {          
        }
    }
}
