/*
 * Splits a help resource string at ';' into a topic Id (first part) and a Tooltip (second part),
 * as loaded by Utils.GetHelp.
 */
namespace ArtOfTest.WebAii.Design
{
    internal struct HelpInfo
    {
        #region public Fields and Properties

        public string Id;
        public string Tooltip;

        #endregion

        #region Constructor

        public HelpInfo(string resource)
        {
            string[] splitResource = resource.Split(';');

            Id = splitResource[0];
            Tooltip = splitResource[1];
        }

        #endregion
    }
}
