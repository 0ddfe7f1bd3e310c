namespace ArtOfTest.WebAii.Controls.Xaml
{
    using ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// A push button (WPF and Silverlight Button).
    /// </summary>
    public interface IButton : IButtonBase
    {
    }
}
