using System.Linq;

namespace Telerik.Windows.Data
{
    public partial class AggregateResultCollection
    {
        /// <summary>
        /// The result of the aggregate function of that name, or null when none has it.
        /// </summary>
        public AggregateResult this[string functionName]
        {
            get { return this.FirstOrDefault(result => result.FunctionName == functionName); }
        }
    }
}
