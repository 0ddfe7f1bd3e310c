using System;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Names the design-time generator that writes code for a control's parts, and where in the
    /// generated code its output goes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class ControlGeneratorAttribute : Attribute
    {
        public ControlGeneratorAttribute(Type generatorType, GeneratorLocation location)
        {
            GeneratorType = generatorType;
            Location = location;
        }

        /// <summary>
        /// The generator's type.
        /// </summary>
        public Type GeneratorType { get; private set; }

        /// <summary>
        /// Where the generator's output is placed.
        /// </summary>
        public GeneratorLocation Location { get; private set; }
    }

    /// <summary>
    /// Where a control generator's output is placed in the generated code.
    /// </summary>
    public enum GeneratorLocation
    {
        /// <summary>
        /// After the code generated for the control itself.
        /// </summary>
        End
    }
}
