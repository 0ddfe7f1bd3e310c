namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors
{
    /// <summary>
    /// The data contract namespace the XAML steps are saved under (the one the other XAML steps name in full).
    /// </summary>
    internal static class Consts
    {
        public const string WAA_SERIALIZATION_NAMESPACE = "http://artoftest.com/schemas/WebAiiDesignCanvas/2.0.0";
    }
}
