using System;

namespace Telerik.Windows.Controls.ScheduleView
{
    /// <summary>
    /// A flag that is raised while a scope (a using block of <see cref="BeginScope"/>) is open.
    /// </summary>
    public interface IScopeFlag
    {
        bool IsActive { get; }

        IDisposable BeginScope();
    }
}
