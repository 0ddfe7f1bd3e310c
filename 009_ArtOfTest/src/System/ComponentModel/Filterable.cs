/*
 * Marker attribute carrying no data; its constructor takes no arguments.
 */
namespace System.ComponentModel
{
    internal class Filterable : Attribute
    {
        public Filterable()
        {
        }
    }
}
