namespace Telerik.WebAii.Controls.Xaml
{
    using System;

    /// <summary>
    /// Commands that a control wrapper has been tested with.
    /// </summary>
    public enum TestedCommands
    {
        Click,
        MouseHover,
        MouseMove,
        VerifyExists,
        VerifyNotExists,
        VerifyProperty,
        VerifyText
    }

    /// <summary>
    /// Places a control wrapper in the control library: its domain, name, picture and search keywords.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ControlDomainMetaDataAttribute : Attribute
    {
        public ControlDomainMetaDataAttribute(string domain, string name, string imagePath, string keywords)
        {
            this.Domain = domain;
            this.Name = name;
            this.ImagePath = imagePath;
            this.Keywords = keywords;
        }

        public string Domain { get; private set; }

        public string Name { get; private set; }

        public string ImagePath { get; private set; }

        public string Keywords { get; private set; }
    }

    /// <summary>
    /// The commands a control wrapper has been tested with.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ControlTestedCommandsAttribute : Attribute
    {
        public ControlTestedCommandsAttribute(params TestedCommands[] commands)
        {
            this.Commands = commands;
        }

        public TestedCommands[] Commands { get; private set; }
    }

    /// <summary>
    /// Marks a member of a control wrapper as public to tests, with its description.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Method, AllowMultiple = false)]
    public sealed class ControlPublicMemberAttribute : Attribute
    {
        public ControlPublicMemberAttribute(string description)
        {
            this.Description = description;
        }

        public string Description { get; private set; }
    }

    /// <summary>
    /// The name under which a member is shown, where it differs from the member's own (an attached property).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class ControlFriendlyPropertyNameAttribute : Attribute
    {
        public ControlFriendlyPropertyNameAttribute(string name)
        {
            this.Name = name;
        }

        public string Name { get; private set; }
    }

    /// <summary>
    /// The XAML namespace and tag of the control a wrapper stands for.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class XamlExternalTypeAttribute : Attribute
    {
        public string Namespace { get; set; }

        public string TagName { get; set; }
    }

    /// <summary>
    /// Describes the value of a wrapper member for verifications: its description, and whether it is
    /// offered per command.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public abstract class MemberMetaDataAttribute : Attribute
    {
        public string Description { get; set; }

        public bool PerCommand { get; set; }
    }

    /// <summary>
    /// A number member with the range its values lie in.
    /// </summary>
    public sealed class RangeMetaDataAttribute : MemberMetaDataAttribute
    {
        public RangeMetaDataAttribute(int minValue, int maxValue)
        {
            this.MinValue = minValue;
            this.MaxValue = maxValue;
        }

        public int MinValue { get; private set; }

        public int MaxValue { get; private set; }
    }

    /// <summary>
    /// A collection member.
    /// </summary>
    public sealed class CollectionMetaDataAttribute : MemberMetaDataAttribute
    {
    }

    /// <summary>
    /// An element member.
    /// </summary>
    public sealed class ElementMetaDataAttribute : MemberMetaDataAttribute
    {
    }

    /// <summary>
    /// A text member: whether its length depends on the value, and whether the user types it.
    /// </summary>
    public sealed class StringMetaDataAttribute : MemberMetaDataAttribute
    {
        public bool IsLengthDependable { get; set; }

        public bool IsUserInput { get; set; }
    }
}
