/*
 * Media playback states with explicit values from zero to six. AcquiringLicense has no value of
 * its own, so it takes the next one, seven, and it moves if Individualizing's value changes.
 */
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Silverlight.UI
{
    [DataContractAttribute]
    public enum MediaElementState
    {
        [EnumMember]
        Closed = 0,
        [EnumMember]
        Opening = 1,
        [EnumMember]
        Buffering = 2,
        [EnumMember]
        Playing = 3,
        [EnumMember]
        Paused = 4,
        [EnumMember]
        Stopped = 5, 

        [EnumMember]
        Individualizing = 6, 
        [EnumMember]
        AcquiringLicense,
    }
}
