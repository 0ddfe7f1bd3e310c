using System;
using System.Collections.Generic;

namespace ArtOfTest.Common
{
    public interface ISupportSearchHost
    {
        /// <summary>
        /// This should called the element version of itself to
        /// attempt a search within the hosted app.  If the hosted
        /// app doesnt support find, return null
        /// </summary>
        ITargetElement LocateInHost(String[] expression);

        /// <summary>
        /// This attempts to find all elements using the specified 
        /// expression.
        /// </summary>
        IList<ITargetElement> LocateAllInHost(String[] expression);
    }
}
