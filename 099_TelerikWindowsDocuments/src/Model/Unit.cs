namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Converts lengths to device-independent pixels (DIPs), 96 to the inch.
    /// </summary>
    public static class Unit
    {
        private const double DipsPerInch = 96.0;

        public static double PointToDip(double points)
        {
            return points * DipsPerInch / 72.0;
        }

        public static double InchToDip(double inches)
        {
            return inches * DipsPerInch;
        }

        public static double CmToDip(double centimeters)
        {
            return centimeters * DipsPerInch / 2.54;
        }

        public static double MmToDip(double millimeters)
        {
            return millimeters * DipsPerInch / 25.4;
        }
    }
}
