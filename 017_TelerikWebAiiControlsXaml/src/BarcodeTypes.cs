/*
 * Lists nineteen lowercase barcode kinds; with no explicit values, C# numbers them from 0 in
 * declaration order, so radbarcode128 is 0 and radbarcodeupcsupplement5 is 18.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    public enum BarcodeTypes
    {
        radbarcode128,
        radbarcode128a,
        radbarcode128b,
        radbarcode128c,
        radbarcode39,
        radbarcodeean13,
        radbarcodeean8,
        radbarcodeupca,
        radbarcodeupce,
        radbarcodecodebar,
        radbarcode11,
        radbarcodemsi,
        radbarcodepostnet,
        radbarcode25standard,
        radbarcode25interleaved,
        radbarcode93,
        radbarcode93extended,
        radbarcodeupcsupplement2,
        radbarcodeupcsupplement5
    }
}
