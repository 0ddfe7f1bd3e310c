using System.Windows;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Finds the payload of a format in drag data: the data itself, or the data of that format in a data object.
    /// </summary>
    internal static class PayloadConverter
    {
        public static T GetPayload<T>(object data, string format) where T : class
        {
            T payload = data as T;
            if (payload != null)
            {
                return payload;
            }

            IPayload source = data as IPayload;
            if (source != null)
            {
                return source.GetDataPresent(format, false) ? source.GetData(format, false) as T : null;
            }

            IDataObject dataObject = data as IDataObject;
            if (dataObject != null && dataObject.GetDataPresent(format))
            {
                return dataObject.GetData(format) as T;
            }

            return null;
        }
    }
}
