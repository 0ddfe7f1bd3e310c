/*
 * Carries a browser command subtype on top of the shared CommandTypeBase, and reports Html as its
 * technology. Each constructor builds one shape of instance: category only, browser subtype, or
 * desktop subtype handed to the base. New turns the composite CommandType value into the matching
 * instance, and it throws for any category other than browser, desktop or verification.
 */
using System;
using ArtOfTest.Common.Design;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Messaging.Process;

namespace ArtOfTest.WebAii.Design
{
    /// <summary>
    /// Browser command type
    /// </summary>
    /// 
    public class HtmlCommandType : CommandTypeBase
    {
        private BrowserCommandType _browserCommandType = BrowserCommandType.NotSet;


        /// <summary>
        /// Only the category is stored, so the browser subtype keeps its NotSet default.
        /// </summary>
        public HtmlCommandType(ArtOfTest.Common.Design.CommandCategoryType category)
            : base(category)
        {
           
        }

       
        public HtmlCommandType(BrowserCommandType browserCommandType)
            : base(ArtOfTest.Common.Design.CommandCategoryType.BrowserCommand)
        {
            _browserCommandType = browserCommandType;
        }

        /// <summary>
        /// The desktop subtype goes to the base class constructor, and the browser subtype here
        /// stays NotSet.
        /// </summary>
        public HtmlCommandType(ArtOfTest.Common.Design.DesktopCommandType desktopCommandType)
            : base(desktopCommandType)
        {
        }

        /// <summary>
        /// A Verification category becomes a category-only instance, and the struct's subtype
        /// fields are ignored for it.
        /// </summary>
        public static HtmlCommandType New(CommandType commandType)
        {
            if (commandType.CommandCategoryType == ArtOfTest.Common.Design.CommandCategoryType.BrowserCommand)
            {
                return new HtmlCommandType(commandType.BrowserCommandType);
            }
            else if (commandType.CommandCategoryType == ArtOfTest.Common.Design.CommandCategoryType.DesktopCommand)
            {
                return new HtmlCommandType(commandType.DesktopCommandType);
            }
            else if (commandType.CommandCategoryType == ArtOfTest.Common.Design.CommandCategoryType.Verification)
            {
                return new HtmlCommandType(ArtOfTest.Common.Design.CommandCategoryType.Verification);
            }
            else
            {
                throw new ArgumentException("Only Browser and Desktop command types are supported for HtmlCommandType", "commandType");
            }
        }

        public BrowserCommandType BrowserCommandType
        {
            get { return _browserCommandType; }
            set
            {
                _browserCommandType = value;
            }
        }

        /// <summary>
        /// Fixed for every instance, whatever the category or subtypes.
        /// </summary>
        public override TechnologyType TechnologyType
        {
            get { return TechnologyType.Html; }
        }
    }
}
