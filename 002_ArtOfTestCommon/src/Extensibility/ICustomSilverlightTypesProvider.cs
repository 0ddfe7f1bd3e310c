/*
 * Supplies custom Silverlight types as in-memory streams keyed by string.
 */
using System.Collections.Generic;
using System.IO;

namespace ArtOfTest.Common.Extensibility
{
    public interface ICustomSilverlightTypesProvider
    {
        Dictionary<string, MemoryStream> GetCustomSilverlightTypes();
    }
}
