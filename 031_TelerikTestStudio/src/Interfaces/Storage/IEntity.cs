/*
 * Root of stored entities, keyed by a string Id; IStorageRepository and IStorageCollection both
 * require it.
 */
namespace Telerik.TestStudio.Interfaces.Storage
{
    using System.Diagnostics.CodeAnalysis;

    [
    SuppressMessage( "Telerik.Documentation", "TDOC0003:ClassMustHaveXmlDoc", Justification = "Sam is working on cleaning up documentation and is planning on adding these in." ),
    ]
    public interface IEntity
    {
        string Id { get; set; }
    }
}
