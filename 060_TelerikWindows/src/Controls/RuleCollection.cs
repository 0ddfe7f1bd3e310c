/*
 * Rule collection for use in markup; the constraint admits only RuleBase types.
 */
using System.Windows;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls
{
    public class RuleCollection<T> : DependencyObjectCollection<T> where T : RuleBase
    {
        public RuleCollection()
        {
        }
    }
}
