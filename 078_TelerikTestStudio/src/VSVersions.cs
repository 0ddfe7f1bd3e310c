/*
 * Visual Studio versions a generated project can target.
 */
namespace Telerik.TestStudio
{
    public enum VSVersions
    {
        /// <summary>
        /// VSProjectBuilder uses tools version 3.5 here, 4.0 for any other value.
        /// </summary>
        VS2008,
        VS2010
    }
}
