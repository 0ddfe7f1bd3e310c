/*
 * Two-valued direction flag with explicit values: Down is 0, Up is 1.
 */
namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors
{
    public enum DownOrUp
    {
        Down = 0,
        Up = 1,
    }
}
