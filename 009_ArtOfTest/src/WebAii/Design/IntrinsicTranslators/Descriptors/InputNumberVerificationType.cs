namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    /// <summary>
    /// Which bound of a number input a verification compares.
    /// </summary>
    public enum InputNumberVerificationType
    {
        MinValue,
        MaxValue
    }
}
