namespace ArtOfTest.WebAii.Design.IntrinsicTranslators
{
    /// <summary>
    /// Which spin button of a number input a recorded click pressed (the recorder sends it as an integer).
    /// </summary>
    public enum InputNumberActionType
    {
        StepUp,
        StepDown
    }
}
