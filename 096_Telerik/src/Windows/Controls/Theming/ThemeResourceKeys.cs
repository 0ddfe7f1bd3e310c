using System.Windows;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Keys of the resources that the Green palette fills.
    /// </summary>
    public sealed class GreenResourceKey
    {
        private GreenResourceKey()
        {
        }

        public static readonly ComponentResourceKey AccentHighBrush = new ComponentResourceKey(typeof(GreenResourceKey), "AccentHighBrush");
        public static readonly ComponentResourceKey AccentLowBrush = new ComponentResourceKey(typeof(GreenResourceKey), "AccentLowBrush");
        public static readonly ComponentResourceKey AlternativeBrush = new ComponentResourceKey(typeof(GreenResourceKey), "AlternativeBrush");
        public static readonly ComponentResourceKey BasicBrush = new ComponentResourceKey(typeof(GreenResourceKey), "BasicBrush");
        public static readonly ComponentResourceKey ComplementaryBrush = new ComponentResourceKey(typeof(GreenResourceKey), "ComplementaryBrush");
        public static readonly ComponentResourceKey CornerRadius = new ComponentResourceKey(typeof(GreenResourceKey), "CornerRadius");
        public static readonly ComponentResourceKey CornerRadiusBottom = new ComponentResourceKey(typeof(GreenResourceKey), "CornerRadiusBottom");
        public static readonly ComponentResourceKey CornerRadiusLeft = new ComponentResourceKey(typeof(GreenResourceKey), "CornerRadiusLeft");
        public static readonly ComponentResourceKey CornerRadiusRight = new ComponentResourceKey(typeof(GreenResourceKey), "CornerRadiusRight");
        public static readonly ComponentResourceKey CornerRadiusTop = new ComponentResourceKey(typeof(GreenResourceKey), "CornerRadiusTop");
        public static readonly ComponentResourceKey DefaultForegroundColor = new ComponentResourceKey(typeof(GreenResourceKey), "DefaultForegroundColor");
        public static readonly ComponentResourceKey DisabledOpacity = new ComponentResourceKey(typeof(GreenResourceKey), "DisabledOpacity");
        public static readonly ComponentResourceKey FixedBrush = new ComponentResourceKey(typeof(GreenResourceKey), "FixedBrush");
        public static readonly ComponentResourceKey FontFamily = new ComponentResourceKey(typeof(GreenResourceKey), "FontFamily");
        public static readonly ComponentResourceKey FontSize = new ComponentResourceKey(typeof(GreenResourceKey), "FontSize");
        public static readonly ComponentResourceKey FontSizeL = new ComponentResourceKey(typeof(GreenResourceKey), "FontSizeL");
        public static readonly ComponentResourceKey FontSizeS = new ComponentResourceKey(typeof(GreenResourceKey), "FontSizeS");
        public static readonly ComponentResourceKey FontSizeXL = new ComponentResourceKey(typeof(GreenResourceKey), "FontSizeXL");
        public static readonly ComponentResourceKey FontSizeXS = new ComponentResourceKey(typeof(GreenResourceKey), "FontSizeXS");
        public static readonly ComponentResourceKey HighBrush = new ComponentResourceKey(typeof(GreenResourceKey), "HighBrush");
        public static readonly ComponentResourceKey LowBrush = new ComponentResourceKey(typeof(GreenResourceKey), "LowBrush");
        public static readonly ComponentResourceKey MainBrush = new ComponentResourceKey(typeof(GreenResourceKey), "MainBrush");
        public static readonly ComponentResourceKey MarkerBrush = new ComponentResourceKey(typeof(GreenResourceKey), "MarkerBrush");
        public static readonly ComponentResourceKey MouseOverBrush = new ComponentResourceKey(typeof(GreenResourceKey), "MouseOverBrush");
        public static readonly ComponentResourceKey PrimaryBrush = new ComponentResourceKey(typeof(GreenResourceKey), "PrimaryBrush");
        public static readonly ComponentResourceKey QualityGoodBrush = new ComponentResourceKey(typeof(GreenResourceKey), "QualityGoodBrush");
        public static readonly ComponentResourceKey QualityPoorBrush = new ComponentResourceKey(typeof(GreenResourceKey), "QualityPoorBrush");
        public static readonly ComponentResourceKey QualitySatisfactoryBrush = new ComponentResourceKey(typeof(GreenResourceKey), "QualitySatisfactoryBrush");
        public static readonly ComponentResourceKey ReadOnlyBackgroundBrush = new ComponentResourceKey(typeof(GreenResourceKey), "ReadOnlyBackgroundBrush");
        public static readonly ComponentResourceKey ReadOnlyOpacity = new ComponentResourceKey(typeof(GreenResourceKey), "ReadOnlyOpacity");
        public static readonly ComponentResourceKey SelectedBrush = new ComponentResourceKey(typeof(GreenResourceKey), "SelectedBrush");
        public static readonly ComponentResourceKey SemiAccentLowBrush = new ComponentResourceKey(typeof(GreenResourceKey), "SemiAccentLowBrush");
        public static readonly ComponentResourceKey StrongBrush = new ComponentResourceKey(typeof(GreenResourceKey), "StrongBrush");
        public static readonly ComponentResourceKey ValidationBrush = new ComponentResourceKey(typeof(GreenResourceKey), "ValidationBrush");
    }

    /// <summary>
    /// Keys of the resources that the Material palette fills.
    /// </summary>
    public sealed class MaterialResourceKey
    {
        private MaterialResourceKey()
        {
        }

        public static readonly ComponentResourceKey AccentHoverBrush = new ComponentResourceKey(typeof(MaterialResourceKey), "AccentHoverBrush");
        public static readonly ComponentResourceKey AccentNormalBrush = new ComponentResourceKey(typeof(MaterialResourceKey), "AccentNormalBrush");
        public static readonly ComponentResourceKey AccentPressedBrush = new ComponentResourceKey(typeof(MaterialResourceKey), "AccentPressedBrush");
        public static readonly ComponentResourceKey AlternativeBrush = new ComponentResourceKey(typeof(MaterialResourceKey), "AlternativeBrush");
        public static readonly ComponentResourceKey ComplementaryBrush = new ComponentResourceKey(typeof(MaterialResourceKey), "ComplementaryBrush");
        public static readonly ComponentResourceKey CornerRadius = new ComponentResourceKey(typeof(MaterialResourceKey), "CornerRadius");
        public static readonly ComponentResourceKey CornerRadiusBottom = new ComponentResourceKey(typeof(MaterialResourceKey), "CornerRadiusBottom");
        public static readonly ComponentResourceKey CornerRadiusLeft = new ComponentResourceKey(typeof(MaterialResourceKey), "CornerRadiusLeft");
        public static readonly ComponentResourceKey CornerRadiusRight = new ComponentResourceKey(typeof(MaterialResourceKey), "CornerRadiusRight");
        public static readonly ComponentResourceKey CornerRadiusTop = new ComponentResourceKey(typeof(MaterialResourceKey), "CornerRadiusTop");
        public static readonly ComponentResourceKey DisabledOpacity = new ComponentResourceKey(typeof(MaterialResourceKey), "DisabledOpacity");
        public static readonly ComponentResourceKey DividerBrush = new ComponentResourceKey(typeof(MaterialResourceKey), "DividerBrush");
        public static readonly ComponentResourceKey DividerOpacity = new ComponentResourceKey(typeof(MaterialResourceKey), "DividerOpacity");
        public static readonly ComponentResourceKey DividerSolidBrush = new ComponentResourceKey(typeof(MaterialResourceKey), "DividerSolidBrush");
        public static readonly ComponentResourceKey FontFamily = new ComponentResourceKey(typeof(MaterialResourceKey), "FontFamily");
        public static readonly ComponentResourceKey FontSize = new ComponentResourceKey(typeof(MaterialResourceKey), "FontSize");
        public static readonly ComponentResourceKey FontSizeL = new ComponentResourceKey(typeof(MaterialResourceKey), "FontSizeL");
        public static readonly ComponentResourceKey FontSizeS = new ComponentResourceKey(typeof(MaterialResourceKey), "FontSizeS");
        public static readonly ComponentResourceKey IconBrush = new ComponentResourceKey(typeof(MaterialResourceKey), "IconBrush");
        public static readonly ComponentResourceKey MainBrush = new ComponentResourceKey(typeof(MaterialResourceKey), "MainBrush");
        public static readonly ComponentResourceKey MarkerBrush = new ComponentResourceKey(typeof(MaterialResourceKey), "MarkerBrush");
        public static readonly ComponentResourceKey MarkerInvertedBrush = new ComponentResourceKey(typeof(MaterialResourceKey), "MarkerInvertedBrush");
        public static readonly ComponentResourceKey PrimaryBrush = new ComponentResourceKey(typeof(MaterialResourceKey), "PrimaryBrush");
        public static readonly ComponentResourceKey PrimaryFocusBrush = new ComponentResourceKey(typeof(MaterialResourceKey), "PrimaryFocusBrush");
        public static readonly ComponentResourceKey PrimaryHoverBrush = new ComponentResourceKey(typeof(MaterialResourceKey), "PrimaryHoverBrush");
        public static readonly ComponentResourceKey PrimaryNormalBrush = new ComponentResourceKey(typeof(MaterialResourceKey), "PrimaryNormalBrush");
        public static readonly ComponentResourceKey PrimaryOpacity = new ComponentResourceKey(typeof(MaterialResourceKey), "PrimaryOpacity");
        public static readonly ComponentResourceKey PrimaryPressedBrush = new ComponentResourceKey(typeof(MaterialResourceKey), "PrimaryPressedBrush");
        public static readonly ComponentResourceKey QualityGoodBrush = new ComponentResourceKey(typeof(MaterialResourceKey), "QualityGoodBrush");
        public static readonly ComponentResourceKey QualityPoorBrush = new ComponentResourceKey(typeof(MaterialResourceKey), "QualityPoorBrush");
        public static readonly ComponentResourceKey QualitySatisfactoryBrush = new ComponentResourceKey(typeof(MaterialResourceKey), "QualitySatisfactoryBrush");
        public static readonly ComponentResourceKey ReadOnlyBackgroundBrush = new ComponentResourceKey(typeof(MaterialResourceKey), "ReadOnlyBackgroundBrush");
        public static readonly ComponentResourceKey ReadOnlyBorderBrush = new ComponentResourceKey(typeof(MaterialResourceKey), "ReadOnlyBorderBrush");
        public static readonly ComponentResourceKey RippleBrush = new ComponentResourceKey(typeof(MaterialResourceKey), "RippleBrush");
        public static readonly ComponentResourceKey SecondaryOpacity = new ComponentResourceKey(typeof(MaterialResourceKey), "SecondaryOpacity");
        public static readonly ComponentResourceKey ValidationBrush = new ComponentResourceKey(typeof(MaterialResourceKey), "ValidationBrush");
    }

    /// <summary>
    /// Keys of the resources that the Office2013 palette fills.
    /// </summary>
    public sealed class Office2013ResourceKey
    {
        private Office2013ResourceKey()
        {
        }

        public static readonly ComponentResourceKey AccentBrush = new ComponentResourceKey(typeof(Office2013ResourceKey), "AccentBrush");
        public static readonly ComponentResourceKey AccentMainBrush = new ComponentResourceKey(typeof(Office2013ResourceKey), "AccentMainBrush");
        public static readonly ComponentResourceKey BasicBrush = new ComponentResourceKey(typeof(Office2013ResourceKey), "BasicBrush");
        public static readonly ComponentResourceKey EffectAccentHighBrush = new ComponentResourceKey(typeof(Office2013ResourceKey), "EffectAccentHighBrush");
        public static readonly ComponentResourceKey EffectAccentLowBrush = new ComponentResourceKey(typeof(Office2013ResourceKey), "EffectAccentLowBrush");
        public static readonly ComponentResourceKey EffectHighBrush = new ComponentResourceKey(typeof(Office2013ResourceKey), "EffectHighBrush");
        public static readonly ComponentResourceKey EffectLowBrush = new ComponentResourceKey(typeof(Office2013ResourceKey), "EffectLowBrush");
        public static readonly ComponentResourceKey FontFamily = new ComponentResourceKey(typeof(Office2013ResourceKey), "FontFamily");
        public static readonly ComponentResourceKey FontSize = new ComponentResourceKey(typeof(Office2013ResourceKey), "FontSize");
        public static readonly ComponentResourceKey FontSizeL = new ComponentResourceKey(typeof(Office2013ResourceKey), "FontSizeL");
        public static readonly ComponentResourceKey FontSizeS = new ComponentResourceKey(typeof(Office2013ResourceKey), "FontSizeS");
        public static readonly ComponentResourceKey FontSizeXL = new ComponentResourceKey(typeof(Office2013ResourceKey), "FontSizeXL");
        public static readonly ComponentResourceKey FontSizeXS = new ComponentResourceKey(typeof(Office2013ResourceKey), "FontSizeXS");
        public static readonly ComponentResourceKey FontSizeXXS = new ComponentResourceKey(typeof(Office2013ResourceKey), "FontSizeXXS");
        public static readonly ComponentResourceKey HighDarkBrush = new ComponentResourceKey(typeof(Office2013ResourceKey), "HighDarkBrush");
        public static readonly ComponentResourceKey HighLightBrush = new ComponentResourceKey(typeof(Office2013ResourceKey), "HighLightBrush");
        public static readonly ComponentResourceKey InvertedBrush = new ComponentResourceKey(typeof(Office2013ResourceKey), "InvertedBrush");
        public static readonly ComponentResourceKey LowDarkBrush = new ComponentResourceKey(typeof(Office2013ResourceKey), "LowDarkBrush");
        public static readonly ComponentResourceKey LowLightBrush = new ComponentResourceKey(typeof(Office2013ResourceKey), "LowLightBrush");
        public static readonly ComponentResourceKey LowLightMainBrush = new ComponentResourceKey(typeof(Office2013ResourceKey), "LowLightMainBrush");
        public static readonly ComponentResourceKey MainBrush = new ComponentResourceKey(typeof(Office2013ResourceKey), "MainBrush");
        public static readonly ComponentResourceKey MediumDarkBrush = new ComponentResourceKey(typeof(Office2013ResourceKey), "MediumDarkBrush");
        public static readonly ComponentResourceKey MediumLightBrush = new ComponentResourceKey(typeof(Office2013ResourceKey), "MediumLightBrush");
        public static readonly ComponentResourceKey StrongBrush = new ComponentResourceKey(typeof(Office2013ResourceKey), "StrongBrush");
        public static readonly ComponentResourceKey ValidationBrush = new ComponentResourceKey(typeof(Office2013ResourceKey), "ValidationBrush");
    }
}
