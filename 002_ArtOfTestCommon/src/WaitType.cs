/*
 * Selects a wait mechanism: a simple predicate or a generic invoke.
 */
namespace ArtOfTest.Common
{
    enum WaitType
    {
        SimplePredicate = 0x0,
        GenericInvoke = 0x1,
    }
}
