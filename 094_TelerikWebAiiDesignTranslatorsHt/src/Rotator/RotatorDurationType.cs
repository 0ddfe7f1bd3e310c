/*
 * Declares two rotator duration kinds, Scroll (0) and Frame (1).
 */
namespace Telerik.WebAii.Design.Translators.Html.Rotator
{
    public enum RotatorDurationType
    {
        Scroll,
        Frame
    }
}
