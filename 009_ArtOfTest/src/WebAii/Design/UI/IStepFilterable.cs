/*
 * Exposes a steps filter model, typed only as object.
 */
namespace ArtOfTest.WebAii.Design.UI
{
    public interface IStepFilterable
    {
        object StepsFilterModel { get; }
    }
}
