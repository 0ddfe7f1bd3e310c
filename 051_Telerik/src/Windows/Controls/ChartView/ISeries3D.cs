using System.Windows.Media.Media3D;
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Defines a function that selects a Geometry3D based on its current context.
    /// </summary>
    public class Geometry3DSelector
    {
        /// <summary>
        /// Selects an appropriate geometry for the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        public virtual Geometry3D SelectGeometry(object context)
        {
            // The base selector always returns null, meaning no geometry. Derive from it to
            // provide one.
            return null;
        }
    }

    /// <summary>
    /// Picks a material for a given context. The base class always returns null, so derived classes
    /// must override SelectMaterial to supply one.
    /// </summary>
    public class MaterialSelector
    {
        /// <summary>
        /// Selects an appropriate material for the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns>The selected material.</returns>
        public virtual Material SelectMaterial(object context)
        {
            return null;
        }
    }
}
