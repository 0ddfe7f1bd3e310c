namespace Telerik.Windows.Data
{
    /// <summary>
    /// Two values kept together (the grid's related fields, the chart's value pairs).
    /// </summary>
    public class Pair<TFirst, TSecond>
    {
        public Pair(TFirst first, TSecond second)
        {
            this.First = first;
            this.Second = second;
        }

        public TFirst First { get; set; }

        public TSecond Second { get; set; }
    }
}
