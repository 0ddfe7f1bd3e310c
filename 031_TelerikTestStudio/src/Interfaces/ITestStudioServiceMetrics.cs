/*
 * Describes the machine hosting a service by unique ID, name, operating system and service URI,
 * and can deep-clone itself.
 */
using System;

namespace Telerik.TestStudio.Interfaces
{
    public interface ITestStudioServiceMetrics
    {
        string UniqueMachineId { get; }
        string MachineName { get; }
        string OperatingSystem { get; }
        string ServiceUri { get; }

        ITestStudioServiceMetrics DeepClone();
    }
}
