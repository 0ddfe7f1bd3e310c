/*
 * Maps each stored Type to its collection name and schema, and reports whether it needs a special
 * serializer.
 */
using System;

namespace ArtOfTest.WebAii.Design.Repository
{
    public interface IRepositoryResourceMapping
    {
        string GetCollectionName(Type type);
        string GetSchema(Type type);
        bool IsSpecialSerializerRequired(Type type);
    }
}
