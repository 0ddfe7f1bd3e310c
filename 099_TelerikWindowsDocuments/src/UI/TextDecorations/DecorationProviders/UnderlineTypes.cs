namespace Telerik.Windows.Documents.UI.TextDecorations.DecorationProviders
{
    using System.Collections.Generic;
    using System.Windows.Media;

    /// <summary>
    /// Class that contains well known <see cref="IUnderlineUIDecorationProvider"/>.
    /// </summary>
    public static class UnderlineTypes
    {
        /// <summary>
        /// <see cref="NoneLineDecoration"/> instance.
        /// </summary>
        public static readonly NoneLineDecoration None = new NoneLineDecoration();

        /// <summary>
        /// <see cref="LineDecoration"/> instance.
        /// </summary>
        public static readonly LineDecoration Line = new LineDecoration();

        /// <summary>
        /// <see cref="DoubleLineDecoration"/> instance.
        /// </summary>
        public static readonly DoubleLineDecoration DoubleLine = new DoubleLineDecoration();

        /// <summary>
        /// <see cref="ThickLineDecoration"/> instance.
        /// </summary>
        public static readonly ThickLineDecoration ThickLine = new ThickLineDecoration();

        /// <summary>
        /// <see cref="WaveDecoration"/> instance.
        /// </summary>
        public static readonly WaveDecoration Wave = new WaveDecoration();

        /// <summary>
        /// <see cref="LineDecoration"/> instance representing dotted.
        /// </summary>
        public static readonly LineDecoration DottedLine = new LineDecoration(new DoubleCollection { 2, 2 });

        /// <summary>
        /// <see cref="LineDecoration"/> instance representing dashed.
        /// </summary>
        public static readonly LineDecoration DashedLine = new LineDecoration(new DoubleCollection { 8, 4 });

        /// <summary>
        /// <see cref="LineDecoration"/> instance representing dot-dashed.
        /// </summary>
        public static readonly LineDecoration DotDashedLine = new LineDecoration(new DoubleCollection { 2, 2, 8, 2 });

        /// <summary>
        /// <see cref="LineDecoration"/> instance representing dot-dot-dashed.
        /// </summary>
        public static readonly LineDecoration DotDotDashedLine = new LineDecoration(new DoubleCollection { 2, 2, 2, 2, 8, 2 });
        
        /// <summary>
        /// This instance is separate from DottedLine, so the two can be told apart by reference.
        /// </summary>
        internal static readonly LineDecoration ImeLine = new LineDecoration(new DoubleCollection { 2, 2 });

        /// <summary>
        /// A dictionary containing pairs underline decoration provider type representation and instance of it.
        /// </summary>
        internal static Dictionary<string, IUnderlineUIDecorationProvider> RegisteredUnderlineTypes = new Dictionary<string, IUnderlineUIDecorationProvider>();

        /// <summary>
        /// Initializes static members of the <see cref="UnderlineTypes"/> class.
        /// </summary>
        static UnderlineTypes()
        {
            // Dictionary.Add throws on a duplicate name, so each name may appear only once.
            RegisteredUnderlineTypes.Add("None", None);
            RegisteredUnderlineTypes.Add("Line", Line);
            RegisteredUnderlineTypes.Add("DoubleLine", DoubleLine);
            RegisteredUnderlineTypes.Add("ThickLine", ThickLine);
            RegisteredUnderlineTypes.Add("Wave", Wave);
            RegisteredUnderlineTypes.Add("DottedLine", DottedLine);
            RegisteredUnderlineTypes.Add("DashedLine", DashedLine);
            RegisteredUnderlineTypes.Add("DotDashedLine", DotDashedLine);
            RegisteredUnderlineTypes.Add("DotDotDashedLine", DotDotDashedLine);
            RegisteredUnderlineTypes.Add("ImeLine", ImeLine);
        }
    }
}
