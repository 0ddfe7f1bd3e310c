/*
 * A named build definition whose QueryBuilds call returns its build details.
 */
using System.Collections.Generic;

namespace ArtOfTest.Common.SourceControl.Build.Client
{
    public interface IBuildDef
    {
        string Name { get; }

        List<IBuildDet> QueryBuilds();
    }
}
