using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Provides a pre-defined implementation of the IKeyboardCommandProvider interface.
    /// </summary>
    public class CustomKeyboardCommandProvider : DefaultKeyboardCommandProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomKeyboardCommandProvider" /> class.
        /// </summary>
        /// <param name="grid">The grid.</param>
        public CustomKeyboardCommandProvider(GridViewDataControl grid)
            : base(grid)
        {
            _parentGrid = grid;
        }

        /// <summary>
        /// Returns a list of GridView commands which correspond to a particular key.
        /// </summary>
        /// <param name="key">The key for which to obtain the GridView commands.</param>
        /// <returns>A list of GridView commands</returns>
        public override IEnumerable<ICommand> ProvideCommandsForKey(Key key)
        {
            // The base list is copied so entries can be replaced without altering what the base
            // provider returned.
            List<ICommand> commands = base.ProvideCommandsForKey(key).ToList();
            switch (key)
            {
                // Enter only commits the current edit; the base commands for this key are dropped.
                case Key.Return:
                    commands.Clear();
                    commands.Add(RadGridViewCommands.CommitEdit);
                    break;
                // Left and Right are mapped only to collapsing and expanding hierarchy rows,
                // replacing the base commands for those keys.
                case Key.Left:
                    commands.Clear();
                    commands.Add(RadGridViewCommands.CollapseHierarchyItem);
                    break;
                case Key.Right:
                    commands.Clear();
                    commands.Add(RadGridViewCommands.ExpandHierarchyItem);
                    break;
            }
            return commands;
        }

        /// <summary>
        /// The _parent grid
        /// </summary>
        private GridViewDataControl _parentGrid;
    }
}
