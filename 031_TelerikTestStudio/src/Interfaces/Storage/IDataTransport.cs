/*
 * Base for stored data objects, identified by a settable GUID.
 */
using System;

namespace Telerik.TestStudio.Interfaces.Storage
{
    public interface IDataTransport
    {
        Guid Id { get; set; }
    }
}
