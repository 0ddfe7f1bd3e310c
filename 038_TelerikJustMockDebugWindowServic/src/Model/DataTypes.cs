namespace Telerik.JustMock.DebugWindow.Service.Model
{
    using System.Runtime.Serialization;

    /// <summary>
    /// A value (or a type) as the viewer shows it: the assembly-qualified name of its type, its
    /// text, and its text escaped for display.
    /// </summary>
    [DataContract]
    public class ValueInfo
    {
        [DataMember]
        public string AssemblyQualifiedName { get; set; }

        [DataMember]
        public string StringValue { get; set; }

        [DataMember]
        public string EscapedStringValue { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as ValueInfo;
            return other != null
                && other.AssemblyQualifiedName == this.AssemblyQualifiedName
                && other.StringValue == this.StringValue
                && other.EscapedStringValue == this.EscapedStringValue;
        }

        public override int GetHashCode()
        {
            return (this.AssemblyQualifiedName ?? string.Empty).GetHashCode() ^ (this.StringValue ?? string.Empty).GetHashCode();
        }
    }

    /// <summary>
    /// The method a mock arranges. Copies that crossed the wire compare equal when type and name
    /// match, which is how the viewer finds the mock again.
    /// </summary>
    [DataContract]
    public class MethodMock
    {
        [DataMember]
        public ValueInfo DeclaringType { get; set; }

        [DataMember]
        public string Name { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as MethodMock;
            return other != null && Equals(other.DeclaringType, this.DeclaringType) && other.Name == this.Name;
        }

        public override int GetHashCode()
        {
            return (this.DeclaringType != null ? this.DeclaringType.GetHashCode() : 0) ^ (this.Name ?? string.Empty).GetHashCode();
        }
    }

    [DataContract]
    public class Mock
    {
        [DataMember]
        public MethodMock MethodMock { get; set; }
    }

    [DataContract]
    public enum MatcherKind
    {
        [EnumMember]
        Any,
        [EnumMember]
        IgnoreArgument,
        [EnumMember]
        ByValue,
        [EnumMember]
        ByType,
        [EnumMember]
        Null,
        [EnumMember]
        ByRange,
        [EnumMember]
        ByPredicate
    }

    /// <summary>
    /// How one argument of an arranged call is matched.
    /// </summary>
    [DataContract]
    public class Matcher
    {
        [DataMember]
        public MatcherKind Kind { get; set; }

        [DataMember]
        public string ExpressionString { get; set; }

        [DataMember]
        public ValueInfo ArgType { get; set; }

        [DataMember]
        public string ArgName { get; set; }

        [DataMember]
        public bool IsArgParam { get; set; }
    }

    /// <summary>
    /// One call that reached a mock: the instance, the arguments and the result.
    /// </summary>
    [DataContract]
    public class Invocation
    {
        [DataMember]
        public ValueInfo Instance { get; set; }

        [DataMember]
        public ValueInfo[] Arguments { get; set; }

        [DataMember]
        public ValueInfo ReturnValue { get; set; }
    }
}
