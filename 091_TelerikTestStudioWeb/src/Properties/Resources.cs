namespace Telerik.TestStudio.Web.Properties
{
    using System.Drawing;

    /// <summary>
    /// The images of the web package that its developer tool bar reads (Toolbar.cs). The image files are not in the
    /// repository: each one is a blank 16x16 placeholder, made once on first read.
    /// </summary>
    internal static class Resources
    {
        private static readonly System.Collections.Generic.Dictionary<string, Bitmap> images =
            new System.Collections.Generic.Dictionary<string, Bitmap>();

        private static Bitmap Placeholder(string name)
        {
            lock (images)
            {
                Bitmap image;
                if (!images.TryGetValue(name, out image))
                {
                    image = new Bitmap(16, 16);
                    images.Add(name, image);
                }
                return image;
            }
        }

        internal static Bitmap add_code_behind { get { return Placeholder("add_code_behind"); } }

        internal static Bitmap datadriven { get { return Placeholder("datadriven"); } }

        internal static Bitmap DebugRecord { get { return Placeholder("DebugRecord"); } }

        internal static Bitmap OneWayCodeGen { get { return Placeholder("OneWayCodeGen"); } }

        internal static Bitmap RecordHS { get { return Placeholder("RecordHS"); } }

        internal static Bitmap silverlightIcon { get { return Placeholder("silverlightIcon"); } }
    }
}
