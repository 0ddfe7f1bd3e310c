/*
 * Declares two spell text kinds, Source (0) and Current (1).
 */
namespace Telerik.WebAii.Design.Translators.Html.Spell
{
    public enum SpellTextType
    {
        Source,
        Current
    }
}
