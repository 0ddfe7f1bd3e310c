/*
 * Lets Json.NET write and read a CustomizableDataTable with dots in column names escaped. For
 * example, a column "Unit.Price" is written by the base DataTableConverter as "Unit%2EPrice" and
 * renamed back after the base converter reads it.
 */
#region Using Directives
using System;
using Newtonsoft.Json;
using System.Data;
using Newtonsoft.Json.Linq;
using ArtOfTest.Common.Design.Data;
using Newtonsoft.Json.Converters;

#endregion

namespace ArtOfTest.Common.Design
{
    public class CustomizableDataTableConverter : DataTableConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var table = value as DataTable;

            // Commits pending edits on the caller's table itself, not only on the copy, so the
            // rows are copied in their accepted state.
            table.AcceptChanges();

            // Renaming happens on the copy, so the caller's column names stay as they were.
            var tableCopy = table.Copy() as CustomizableDataTable;

            // Replace . with %2E. Just as a precausion even though it is legal
            foreach (DataColumn col in tableCopy.Columns)
            {
                col.ColumnName = col.ColumnName.Replace(".", "%2E");
            }

            base.WriteJson(writer, tableCopy, serializer);

        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Only a property name or an array start goes through the base converter. Any other
            // token is handed to the serializer to read as a whole CustomizableDataTable.
            if (reader.TokenType == JsonToken.PropertyName || reader.TokenType == JsonToken.StartArray)
            {
                var tableCopy = base.ReadJson(reader, objectType, existingValue, serializer) as DataTable;

                var table = tableCopy.Copy() as CustomizableDataTable;

                // Replace %2E back with .
                foreach (DataColumn col in table.Columns)
                {
                    col.ColumnName = col.ColumnName.Replace("%2E", ".");
                }

                return table;
            }
            else
            {
                return serializer.Deserialize<CustomizableDataTable>(reader);
            }
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(CustomizableDataTable);
        }
    }
}
