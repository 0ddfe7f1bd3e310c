namespace Telerik.Windows.Documents.Model.Styles
{
    /// <summary>
    /// The conditional formats of a table style that reach a cell: a mask with a byte for each
    /// ConditionalTableStyleTypes value, set where the table's look shows that format, the style has it and the
    /// cell's place in the table calls for it.
    /// </summary>
    internal static class ConditionalFormatingHelper
    {
        internal static byte[] GetTableCellConditionalFormatingMask(int rowIndex, int rowCount, int cellIndex, int cellCount, int rowBandSize, int columnBandSize, TableLook tableLook, ConditionalTableStylesCollection conditionalStyles, TableRow row)
        {
            byte[] mask = new byte[12];

            bool isFirstRow = tableLook.FirstRow && rowIndex == 0;
            bool isLastRow = tableLook.LastRow && rowIndex == rowCount - 1;
            bool isFirstColumn = tableLook.FirstColumn && cellIndex == 0;
            bool isLastColumn = tableLook.LastColumn && cellIndex == cellCount - 1;

            Mark(mask, conditionalStyles, ConditionalTableStyleTypes.FirstRow, isFirstRow);
            Mark(mask, conditionalStyles, ConditionalTableStyleTypes.LastRow, isLastRow);
            Mark(mask, conditionalStyles, ConditionalTableStyleTypes.FirstColumn, isFirstColumn);
            Mark(mask, conditionalStyles, ConditionalTableStyleTypes.LastColumn, isLastColumn);
            Mark(mask, conditionalStyles, ConditionalTableStyleTypes.TopLeftCell, isFirstRow && isFirstColumn);
            Mark(mask, conditionalStyles, ConditionalTableStyleTypes.TopRightCell, isFirstRow && isLastColumn);
            Mark(mask, conditionalStyles, ConditionalTableStyleTypes.BottomLeftCell, isLastRow && isFirstColumn);
            Mark(mask, conditionalStyles, ConditionalTableStyleTypes.BottomRightCell, isLastRow && isLastColumn);

            // Bands are counted among the rows and columns that no first or last format takes, a band being
            // rowBandSize rows (columnBandSize columns) wide; the first band is odd.
            if (tableLook.BandedRows && !isFirstRow && !isLastRow)
            {
                int bandIndex = (rowIndex - (tableLook.FirstRow ? 1 : 0)) / System.Math.Max(1, rowBandSize);
                Mark(mask, conditionalStyles, bandIndex % 2 == 0 ? ConditionalTableStyleTypes.OddRowBanding : ConditionalTableStyleTypes.EvenRowBanding, true);
            }

            if (tableLook.BandedColumns && !isFirstColumn && !isLastColumn)
            {
                int bandIndex = (cellIndex - (tableLook.FirstColumn ? 1 : 0)) / System.Math.Max(1, columnBandSize);
                Mark(mask, conditionalStyles, bandIndex % 2 == 0 ? ConditionalTableStyleTypes.OddColumnBanding : ConditionalTableStyleTypes.EvenColumnBanding, true);
            }

            return mask;
        }

        internal static bool ShouldUpdateStyleProperty(byte[] conditionalFormatingMask, ConditionalTableStyleTypes? conditionalTableStyleType)
        {
            return conditionalTableStyleType.HasValue && conditionalFormatingMask[(int)conditionalTableStyleType.Value] != 0;
        }

        private static void Mark(byte[] mask, ConditionalTableStylesCollection conditionalStyles, ConditionalTableStyleTypes type, bool applies)
        {
            if (applies && conditionalStyles.ContainsKey(type))
            {
                mask[(int)type] = 1;
            }
        }
    }
}
