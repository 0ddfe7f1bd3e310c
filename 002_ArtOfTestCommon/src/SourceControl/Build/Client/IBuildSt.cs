/*
 * One build step, identified by an integer Id, with name, start and finish times, status and
 * message.
 */
using System;

namespace ArtOfTest.Common.SourceControl.Build.Client
{
    public interface IBuildSt
    {
        int Id { get; }
        string Name { get; }
        DateTime StartTime { get; }
        DateTime FinishTime { get; }
        string Status { get; }
        string Message { get; }
    }
}
