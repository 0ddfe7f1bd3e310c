namespace Telerik.TestingFramework.Controls.SynoNia.Blazor.AnimationContainer
{
    /// <summary>
    /// Common constants related to TelerikBlazorAnimationContainer.
    /// </summary>
    public static class TelerikBlazorAnimationContainerConstants
    {
        /// <summary>
        /// TelerikBlazorAnimationContainer Name.
        /// </summary>
        public const string Name = nameof(TelerikBlazorAnimationContainer);

        /// <summary>
        /// TelerikBlazorAnimationContainer find expression
        /// </summary>
        public static string[] ElementFindExpression = new[] { "class=~telerik-blazor", "class=~k-animation-container" };
    }
}
