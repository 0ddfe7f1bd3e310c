namespace Telerik.Windows.Controls.Map
{
    /// <summary>
    /// The imagery a map provider shows.
    /// </summary>
    public enum MapMode
    {
        Road,
        Aerial,
        Birdseye
    }
}
