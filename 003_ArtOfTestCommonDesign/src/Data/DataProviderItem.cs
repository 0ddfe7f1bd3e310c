/*
 * Plain holder for an ADO.NET provider's display name, description and invariant name, the key
 * used to look up the provider's factory.
 */
using System.Data.Common;

namespace ArtOfTest.Common.Design.Data
{
    internal class DataProviderItem
    {
        public DataProviderItem( string name, string description, string invariantName )
        {
            this.Name = name;
            this.Description = description;
            this.InvariantName = invariantName;
        }

        public string Name { get; set; }
        public string Description { get; set; }
        public string InvariantName { get; set; }
    }
}
