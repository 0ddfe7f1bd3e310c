/*
 * Pairs a command category with either a browser or a desktop command subtype as one value type.
 * The internal constructor checks that a browser category has only a browser subtype set, and a
 * desktop category has only a desktop subtype set. Any other category is stored with whatever
 * subtypes are passed. The public setters assign directly, so those checks are not repeated after
 * construction.
 */
using System;

using ArtOfTest.Common.Design;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Messaging.Process;

namespace ArtOfTest.WebAii.Design
{
    /// <summary>
    /// A composite command that could be either a browser and/or desktop command 
    /// </summary>
    public struct CommandType
    {
        ArtOfTest.Common.Design.CommandCategoryType _commandCategoryType;
        BrowserCommandType _browserCommandType;
        ArtOfTest.Common.Design.DesktopCommandType _desktopCommandType;

        /// <summary>
        /// Example: BrowserCommand with a set browser type and a NotSet desktop type passes, while
        /// the same category with both types set throws ArgumentException.
        /// </summary>
        internal CommandType(ArtOfTest.Common.Design.CommandCategoryType commandCategoryType, BrowserCommandType browserCommandType, ArtOfTest.Common.Design.DesktopCommandType desktopCommandType)
        {
            if (commandCategoryType == ArtOfTest.Common.Design.CommandCategoryType.BrowserCommand)
            {
                if (browserCommandType == BrowserCommandType.NotSet || desktopCommandType != ArtOfTest.Common.Design.DesktopCommandType.NotSet)
                {
                    throw new ArgumentException("BrowserCommand cannot be NotSet, or DesktopCommand cannot be set");
                }
            }
            else if (commandCategoryType == ArtOfTest.Common.Design.CommandCategoryType.DesktopCommand)
            {
                if (desktopCommandType == ArtOfTest.Common.Design.DesktopCommandType.NotSet || browserCommandType != BrowserCommandType.NotSet)
                {
                    throw new ArgumentException("DesktopCommand cannot be NotSet, or BrowserCommand cannot be set");
                }
            }
            // Reached for every category that passes the checks above, including categories other
            // than browser and desktop, which skip validation.
            _commandCategoryType = commandCategoryType;
            _browserCommandType = browserCommandType;
            _desktopCommandType = desktopCommandType;
        }

        /// <summary>
        /// The CommandType of the command
        /// </summary>
        public ArtOfTest.Common.Design.CommandCategoryType CommandCategoryType
        {
            get { return _commandCategoryType; }
            set { _commandCategoryType = value; }
        }

        /// <summary>
        /// BrowserCommandType of the command if any
        /// </summary>
        public BrowserCommandType BrowserCommandType
        {
            get { return _browserCommandType; }
            set { _browserCommandType = value; }
        }

        /// <summary>
        /// DesktopCommandType of the command if any
        /// </summary>
        public ArtOfTest.Common.Design.DesktopCommandType DesktopCommandType
        {
            get { return _desktopCommandType; }
            set { _desktopCommandType = value; }
        }
    }
}
