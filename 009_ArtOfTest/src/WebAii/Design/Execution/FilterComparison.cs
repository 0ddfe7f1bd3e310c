using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Design.Execution
{
    /// <summary>
    /// Defines the comparison types available for filtering data sources
    /// </summary>
    [DataContract]
    public enum FilterComparison
    {
        /// <summary>
        /// Marked as a data contract, so the member names take part in serialization and renaming
        /// them affects stored filters.
        /// </summary>
        [EnumMember]
        Equals, 
        
        [EnumMember]
        NotEquals, 

        [EnumMember]
        Contains, 

        [EnumMember]
        NotContains, 

        [EnumMember]
        StartsWith, 

        [EnumMember]
        EndsWith
    }
}
