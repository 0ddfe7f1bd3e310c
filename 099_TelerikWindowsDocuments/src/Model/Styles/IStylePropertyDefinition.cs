using System;

namespace Telerik.Windows.Documents.Model.Styles
{
    /// <summary>
    /// Describes a style property independently of its value type.
    /// </summary>
    public interface IStylePropertyDefinition
    {
        int GlobalPropertyIndex { get; }

        string PropertyName { get; }

        StylePropertyOptions PropertyOptions { get; }

        Type PropertyValueType { get; }

        Type PropertyContainerType { get; }
    }
}
