/*
 * Options for creating a bitmap: none, delayed creation, or ignoring the image cache, serialized
 * by member name.
 */
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Silverlight.UI
{
    [DataContractAttribute]
    public enum BitmapCreateOptions
    {
        [EnumMember]
        None,
        [EnumMember]
        DelayCreation,
        [EnumMember]
        IgnoreImageCache,
    }
}
