/*
 * Base for command type descriptors. Each subclass reports its TechnologyType, and every instance
 * carries a CommandCategoryType plus a DesktopCommandType. The DesktopCommandType stays NotSet
 * unless the desktop constructor or its setter supplies one. Clone copies field values only, via
 * MemberwiseClone.
 */
using System;
using System.Windows;
using System.Drawing.Drawing2D;

namespace ArtOfTest.Common.Design
{
    public abstract class CommandTypeBase : ICloneable
    {
        private CommandCategoryType _commandCategory;
        public abstract TechnologyType TechnologyType
        {
            get;
        }
       
        #region Constructors
        /// <summary>
        /// Leaves the category at the enum's zero value and the desktop command type at NotSet.
        /// </summary>
        protected CommandTypeBase(){}
        /// <summary>
        /// Choosing a desktop command also fixes the category to DesktopCommand, so the two fields
        /// agree from construction.
        /// </summary>
        public CommandTypeBase( DesktopCommandType desktopCommandType ) 
        {
            _commandCategory = CommandCategoryType.DesktopCommand; 
            _desktopCommandType = desktopCommandType;
        }

        public CommandTypeBase( CommandCategoryType category  ) 
        {
            _commandCategory = category; 
        }

        #endregion

        public CommandCategoryType CommandCategoryType
        {
            get { return _commandCategory; }
            set { _commandCategory = value; }
        }

        private DesktopCommandType _desktopCommandType = DesktopCommandType.NotSet;
        public DesktopCommandType DesktopCommandType
        {
            get { return _desktopCommandType; }
            set { _desktopCommandType = value; }
        }


        #region ICloneable Members

        public virtual object Clone()
        {
            // This is a shallow clone
            return this.MemberwiseClone();
        }

        #endregion

    }
}
