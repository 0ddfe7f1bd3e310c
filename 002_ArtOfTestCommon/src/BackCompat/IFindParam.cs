/*
 * Describes search criteria for back-compat lookups: a find type plus full and partial name/value
 * attribute lists.
 */
using System;
using System.Collections.Generic;

namespace ArtOfTest.Common.BackCompat
{
    public interface IFindParam
    {
        BackCompatFindType Type { get; }
        IList<IiAttribute> Attributes { get; }
        IList<IiAttribute> PartialAttributes { get;}
    }

    public interface IiAttribute { string Name { get; } string Value { get; } }
}
