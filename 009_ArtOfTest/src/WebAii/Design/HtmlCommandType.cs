using System;
using ArtOfTest.Common.Design;
using ArtOfTest.Common;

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
        /// Creates a command with no browser type set.
        /// </summary>
        public HtmlCommandType(CommandCategoryType category)
            : base(category)
        {
           
        }

       
        public HtmlCommandType(BrowserCommandType browserCommandType)
            : base(CommandCategoryType.BrowserCommand)
        {
            _browserCommandType = browserCommandType;
        }

        /// <summary>
        /// The desktop constructor leaves the browser type NotSet.
        /// </summary>
        public HtmlCommandType(DesktopCommandType desktopCommandType)
            : base(desktopCommandType)
        {
        }

        public static HtmlCommandType New(CommandType commandType)
        {
            if (commandType.CommandCategoryType == CommandCategoryType.BrowserCommand)
            {
                return new HtmlCommandType(commandType.BrowserCommandType);
            }
            else if (commandType.CommandCategoryType == CommandCategoryType.DesktopCommand)
            {
                return new HtmlCommandType(commandType.DesktopCommandType);
            }
            else if (commandType.CommandCategoryType == CommandCategoryType.Verification)
            {
                // Verification is passed as a bare category, so its browser type stays NotSet.
                return new HtmlCommandType(CommandCategoryType.Verification);
            }
            else
            {
                // Categories other than browser, desktop and verification are rejected.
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

        public override TechnologyType TechnologyType
        {
            get { return TechnologyType.Html; }
        }
    }
}
