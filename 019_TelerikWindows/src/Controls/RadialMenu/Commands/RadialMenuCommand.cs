/*
 * Base for radial menu commands: stores a CommandId enum value and exposes it as the integer
 * command id that the base control command reads.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Input;

namespace Telerik.Windows.Controls.RadialMenu.Commands
{
    public class RadialMenuCommand : ControlCommandBase<RadRadialMenu>
    {
        private RadialMenu.CommandId id;
        public RadialMenu.CommandId Id
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }

        internal override int CommandId
        {
            get
            {
                return (int)this.id;
            }
        }
    }
}
