/*
 * Declares four mask-specific input types. They add no members, inherit all behaviour from
 * RadMaskedInput and differ only by type.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;

    public class RadMaskedCurrencyInput : RadMaskedInput
    {
    }

    public class RadMaskedDateTimeInput : RadMaskedInput
    {
    }

    public class RadMaskedNumericInput : RadMaskedInput
    {
    }

    public class RadMaskedTextInput : RadMaskedInput
    {

    }
}
