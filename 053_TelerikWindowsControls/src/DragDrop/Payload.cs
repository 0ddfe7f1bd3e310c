using System;
using System.Windows;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// The data of a drag as a data object of its own, which a fully trusted host hands to the system's drag and drop.
    /// </summary>
    public abstract class Payload : PartialTrustPayload, IDataObject
    {
        object IDataObject.GetData(string format)
        {
            return this.GetData(format, true);
        }

        object IDataObject.GetData(Type format)
        {
            return this.GetData(format.FullName, true);
        }

        object IDataObject.GetData(string format, bool autoConvert)
        {
            return this.GetData(format, autoConvert);
        }

        bool IDataObject.GetDataPresent(string format)
        {
            return this.GetDataPresent(format, true);
        }

        bool IDataObject.GetDataPresent(Type format)
        {
            return this.GetDataPresent(format.FullName, true);
        }

        bool IDataObject.GetDataPresent(string format, bool autoConvert)
        {
            return this.GetDataPresent(format, autoConvert);
        }

        string[] IDataObject.GetFormats()
        {
            return this.GetFormats();
        }

        string[] IDataObject.GetFormats(bool autoConvert)
        {
            return this.GetFormats();
        }

        void IDataObject.SetData(object data)
        {
            throw new NotSupportedException();
        }

        void IDataObject.SetData(string format, object data)
        {
            throw new NotSupportedException();
        }

        void IDataObject.SetData(Type format, object data)
        {
            throw new NotSupportedException();
        }

        void IDataObject.SetData(string format, object data, bool autoConvert)
        {
            throw new NotSupportedException();
        }
    }
}
