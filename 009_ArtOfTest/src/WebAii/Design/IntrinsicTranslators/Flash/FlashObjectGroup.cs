using System;
using System.Drawing;
using ArtOfTest.WebAii.Design.Extensibility;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Flash
{
    /// <summary>
    /// Defines a name/version/icon for a "Translator Group". A group can include Translators, Configurators, Processors, etc...Consult documentation on defining other control locators for more details.
    /// You can extend this group to return a custom name and version and you can define an HoverIcon to appear when the user does identification.
    /// </summary>
    public class FlashObjectGroup : TranslatorGroup
    {
        // Types constructors

        /// <summary>
        /// Default contructor. 
        /// </summary>
        public FlashObjectGroup()
        {
        }

        /// <summary>
        /// Loads the appropriate locators for this Group. This method will be called by WebAii after discovering a group.
        /// </summary>
        public override void LoadLocators()
        {
            // For each Translator/Locator you develop in this library you call Translators.Add here.
            // E.g. 
            FlashObjectTranslator t = new FlashObjectTranslator();
            // Only translators added here are loaded for this group, so a new translator in this
            // library has no effect until it is added to this collection.
            Translators.Add(t);
        }

        /// <summary>
        /// Returns the name of the Translator group.
        /// </summary>
        public override string Name
        {
            get
            {
                // The fixed group name shown for this translator group.
                return "Flash Translator";
            }
        }

        /// <summary>
        /// The order of priority of this translator in relation to other loaded translators. The higher the Order the higher the priority. Use this to allow your translator to override default behavior of other translators.
        /// </summary>
        public override int Order
        {
            get
            {
                // Orders this group against other loaded groups, with higher values taking
                // priority. A value of 1 lets any group that returns a higher Order override it.
                return 1;
            }
        }

        /// <summary>
        /// Optionally, return a version number to allow your translator to show that it overrides another one. The Version ObjectProperty is combined with the Order number above.
        /// </summary>
        public override string Version
        {
            get
            {
                // The version string is combined with Order when deciding which group overrides
                // another, so raise it when this group should win over an older one with the same
                // Order.
                return "1.0.0.0";
            }
        }

        /// <summary>
        /// Use the IdentifyIcon to draw an ICON next to the identification mouse icon to show that your translator is the one that returned the element.
        /// </summary>
        public override Image IdentifyIcon
        {
            get
            {
                // The icon is drawn beside the identification cursor whenever this group returns
                // the element.
                return ArtOfTest.WebAii.Design.Properties.Resources.flash;
            }
        }
    }


}
