namespace ArtOfTest.WebAii.Design.Extensibility
{
    /// <summary>
    /// This interface extends IInterceptTranslation
    /// by adding a RemoveStep property.
    /// </summary>
    /// <remarks>
    /// Setting RemoveStep = True, will cause the recorings
    /// to discard this step assuming it is meant to remove
    /// a lower-level and unnecessary step.
    /// </remarks>
    public interface IRemoveStepInterceptTranslation : IInterceptTranslation
    {
        /// <summary>
        /// Extensions will set this property to indicated
        /// the desire to discard the current recorded step.
        /// </summary>
        /// <remarks>
        /// If true is returned, the current recorded step
        /// will be discarded and not added to the final
        /// recorded test.
        /// </remarks>
        bool RemoveStep { get;}

    }
}
