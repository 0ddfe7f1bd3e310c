using System;

namespace ArtOfTest.Common.Design
{
    /// <summary>
    /// Base class used by strongly typed Command Type used in building
    /// fully typed command module for all technologies. Examples: 
    /// CommandType_Ie class, CommandType_Native class, etc.
    /// </summary>
    public abstract class CommandTypeBase : System.ICloneable
    {
        /// <summary>
        /// Left at its default (TestStudioCommand) when the parameterless constructor is used.
        /// </summary>
        private CommandCategoryType _commandCategory;

        /// <summary>
        /// Gets the technology type of this command type.
        /// </summary>
        public abstract ArtOfTest.Common.TechnologyType TechnologyType { get; }

        /// <summary>
        /// Gets or sets the desktop command type.
        /// </summary>
        public DesktopCommandType DesktopCommandType
        {
            get { return _desktopCommandType; }
            set { _desktopCommandType = value; }
        }
        private DesktopCommandType _desktopCommandType = DesktopCommandType.NotSet;

        /// <summary>
        /// Default constructor. Used in initializing this class.
        /// </summary>
        protected CommandTypeBase() { }

        /// <summary>
        /// Initializes a new instance of CommandTypeBase using the specified desktop command type value.
        /// </summary>
        /// <param name="desktopCommandType">New value of the DesktopCommandType property.</param>
        public CommandTypeBase(DesktopCommandType desktopCommandType)
        {
            // A desktop command type always implies the DesktopCommand category, so both are set
            // together.
            _commandCategory = CommandCategoryType.DesktopCommand;
            _desktopCommandType = desktopCommandType;
        }

        /// <summary>
        /// Initializes a new instance of CommandTypeBase using the specified category type value.
        /// </summary>
        /// <param name="category">New value of the CommandCategoryType property.</param>
        public CommandTypeBase(CommandCategoryType category)
        {
            // The desktop command type stays NotSet here, even if the category given is
            // DesktopCommand.
            _commandCategory = category;
        }

        /// <summary>
        /// Gets or sets the command category type.
        /// </summary>
        public CommandCategoryType CommandCategoryType
        {
            get { return _commandCategory; }
            set { _commandCategory = value; }
        }

        #region ICloneable Members

        /// <summary>
        /// Creates a shallow copy of this object.
        /// </summary>
        /// <returns>A shallow copy of this object.</returns>
        public virtual object Clone()
        {
            // Reference-type fields in derived classes end up shared between the original and the
            // clone; override to copy them deeply.
            return this.MemberwiseClone();
        }

        #endregion
    }
}
