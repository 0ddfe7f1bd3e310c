namespace GoogleAnalytics
{
    /// <summary>
    /// A width and height in pixels, sent as "WIDTHxHEIGHT" (screen resolution, viewport size).
    /// </summary>
    public struct Dimensions
    {
        public Dimensions(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }

        public int Height { get; }
    }
}
