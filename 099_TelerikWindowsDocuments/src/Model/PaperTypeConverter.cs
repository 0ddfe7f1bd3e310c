using System;
using System.Windows;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// The size of a paper type, in device-independent pixels (portrait): A4 is 210 by 297 millimetres.
    /// </summary>
    public static class PaperTypeConverter
    {
        public static Size ToSize(PaperTypes paperType)
        {
            switch (paperType)
            {
                case PaperTypes.A4:
                    return new Size(Unit.MmToDip(210), Unit.MmToDip(297));
                default:
                    throw new ArgumentOutOfRangeException("paperType");
            }
        }
    }
}
