/*
 * A scope flag that counts nested openings. It stays active until there have been as many closes
 * as opens, and Cancel resets the count to zero at once.
 */
namespace Telerik.Windows.Controls.ScheduleView
{
    /// <summary>
    /// Provides a nested scope flag.
    /// </summary>
    public class NestedScopeFlag : ScopeFlag
    {
        public override bool IsActive
        {
            get
            {
                return this.nestedCount > 0;
            }
        }

        private int nestedCount = 0;

        public override void Cancel()
        {
            this.nestedCount = 0;
        }

        public override void OpenScope()
        {
            this.nestedCount++;
        }

        protected override void CloseScope()
        {
            this.nestedCount--;
        }        
    }
}
