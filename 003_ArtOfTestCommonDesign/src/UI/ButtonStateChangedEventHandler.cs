namespace ArtOfTest.Common.Design.UI
{
    /// <summary>
    /// The delegate for the ButtonStateChanged event on MVPM_Service class
    /// </summary>
    /// <param name="sender">MVPM_Service object</param>
    /// <param name="e">ButtonStatedChangedEventArgs object</param>
    public delegate void ButtonStateChangedEventHandler(object sender, ButtonStateChangedEventArgs e);
}
