namespace ArtOfTest.WebAii.Design.Properties
{
    using System.Drawing;

    /// <summary>
    /// The images of ArtOfTest.WebAii.Design that the design-time code reads (step results, translator group icons,
    /// the data-binding editor, the browser intro page, the recorder's navigation bar and connecting wheel, the step glyphs of the step list). The image files are not in the repository: each one is a
    /// blank 16x16 placeholder, made once on first read.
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

        internal static Bitmap BrowerIntro { get { return Placeholder("BrowerIntro"); } }

        internal static Bitmap actionimage { get { return Placeholder("actionimage"); } }

        internal static Bitmap codedStep { get { return Placeholder("codedStep"); } }

        internal static Bitmap continueOnFailure { get { return Placeholder("continueOnFailure"); } }

        internal static Bitmap NotRun { get { return Placeholder("NotRun"); } }

        internal static Bitmap verificationimage { get { return Placeholder("verificationimage"); } }

        internal static Bitmap datadriveneditor { get { return Placeholder("datadriveneditor"); } }

        internal static Bitmap Fail { get { return Placeholder("Fail"); } }

        internal static Bitmap flash { get { return Placeholder("flash"); } }

        internal static Bitmap formicon { get { return Placeholder("formicon"); } }

        internal static Bitmap help2 { get { return Placeholder("help2"); } }

        internal static Bitmap IntrinsicQT { get { return Placeholder("IntrinsicQT"); } }

        internal static Bitmap loader { get { return Placeholder("loader"); } }

        internal static Bitmap NewIEInstance { get { return Placeholder("NewIEInstance"); } }

        internal static Bitmap notRun_16 { get { return Placeholder("notRun_16"); } }

        internal static Bitmap OverlaySurface { get { return Placeholder("OverlaySurface"); } }

        internal static Bitmap Pass { get { return Placeholder("Pass"); } }

        internal static Bitmap Record { get { return Placeholder("Record"); } }

        internal static Bitmap testFailed_16 { get { return Placeholder("testFailed_16"); } }

        internal static Bitmap testNotRun_16 { get { return Placeholder("testNotRun_16"); } }

        internal static Bitmap testPassed_16 { get { return Placeholder("testPassed_16"); } }

        internal static Bitmap VerifyStep { get { return Placeholder("VerifyStep"); } }

        internal static Bitmap WaitStep { get { return Placeholder("WaitStep"); } }

        internal static Bitmap ScriptStep { get { return Placeholder("ScriptStep"); } }

        internal static Bitmap ExtractStep { get { return Placeholder("ExtractStep"); } }

        internal static Bitmap LogicalStep { get { return Placeholder("LogicalStep"); } }

        internal static Bitmap whileloop { get { return Placeholder("whileloop"); } }

        internal static Bitmap forloop { get { return Placeholder("forloop"); } }

        internal static Bitmap stop { get { return Placeholder("stop"); } }

        internal static Bitmap resultset_next { get { return Placeholder("resultset_next"); } }

        internal static Bitmap change_verification { get { return Placeholder("change_verification"); } }

        internal static Bitmap comment { get { return Placeholder("comment"); } }

        internal static Bitmap AddManualStep { get { return Placeholder("AddManualStep"); } }
    }
}
