namespace Telerik.Windows.Documents.Model
{
    public enum BorderStyle
    {
        None,
        Single,
        Dotted,
        Dashed,
        DashSmallGap,
        DotDash,
        DotDotDash,
        Double,
        ThreeDEmboss,
        ThreeDEngrave,
        FixedSingle,
        Fixed3D,
        Inherit
    }
}
