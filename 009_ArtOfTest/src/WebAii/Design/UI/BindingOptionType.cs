/*
 * Lists the binding choices for a value; each is marked EnumMember so that data-contract
 * serialization includes it.
 */
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Design.UI
{
    public enum BindingOptionType
    {
        [EnumMember]
        RecordedValue,
        [EnumMember]
        DynamicTarget,
        [EnumMember]
        SimpleDataBinding,
        [EnumMember]
        AdvancedDataBindingExpression
    }
}
