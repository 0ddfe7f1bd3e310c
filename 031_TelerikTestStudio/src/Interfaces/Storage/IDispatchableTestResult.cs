/*
 * Test result carrying the GUID of its dispatch group.
 */
using System;

namespace Telerik.TestStudio.Interfaces.Storage
{
    public interface IDispatchableTestResult
    {
        Guid DispatchGroupId { get; set; }
    }
}
