/*
 * A Dictionary usable as Autofac's IIndex keyed lookup; the dictionary already supplies the
 * members IIndex needs.
 */
using Autofac.Features.Indexed;
using System.Collections.Generic;

namespace ArtOfTest.WebAii.Design.Execution.Scheduling.ReportingData
{
    public class KeyedIndexContainer<T, U> : Dictionary<T, U>, IIndex<T, U>
    {
        public KeyedIndexContainer() : base()
        {
        }
    }
}
