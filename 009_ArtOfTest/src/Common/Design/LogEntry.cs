using System;

namespace ArtOfTest.Common.Design
{
    /// <summary>
    /// The part of the designer a log entry comes from.
    /// </summary>
    public enum ComponentType
    {
        Orchestrator,
        ProjectModel,
        CodeGeneration,
        CodeService,
        TestExplorer,
        ElementExplorer,
        DOMExplorer,
        RecordingSurface,
        SilverlightRecorder,
        QuickTasks,
        RulesEditor,
        FindParamEditor,
        TranslationManager,
        VisualStudio,
        VsPackage,
        VSIPPackage,
        WebAiiVSIP
    }

    /// <summary>
    /// One line of the designer's log, as a recorder sends it to its host: its kind, the part it comes from, its
    /// text and when it was made.
    /// </summary>
    public class LogEntry
    {
        public LogEntry()
        {
            Time = DateTime.Now;
        }

        public LogEntry(LogEntryType type, ComponentType component, string message)
            : this()
        {
            EntryType = type;
            Component = component;
            Message = message;
        }

        public LogEntryType EntryType { get; set; }

        public ComponentType Component { get; set; }

        public string Message { get; set; }

        public DateTime Time { get; set; }
    }
}
