namespace Telerik.Windows.Controls.DataVisualization.Common
{
    /// <summary>
    /// The name of this assembly, as its pack URIs name it.
    /// </summary>
    internal static class AssemblyHelper
    {
        public static string SimpleName
        {
            get { return typeof(AssemblyHelper).Assembly.GetName().Name; }
        }
    }
}
