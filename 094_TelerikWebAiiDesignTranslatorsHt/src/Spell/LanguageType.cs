/*
 * Declares two spell language kinds, Selected (0) and Dictionary (1).
 */
using System.Collections.Generic;

namespace Telerik.WebAii.Design.Translators.Html.Spell
{
    public enum LanguageType
    {
        Selected,
        Dictionary
    }
}
