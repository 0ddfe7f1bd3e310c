// Stands in for CE.iPhone.PList's element types (the iPhone plist library, not served by the package
// registry): dictionaries, arrays, booleans, integers and strings as the framework's Safari code reads and
// writes them; every other kind of value (real, date, data, set, uid) is kept as read and written back as it was.
using System.Collections.Generic;
using System.Linq;
using Claunia.PropertyList;

namespace CE.iPhone.PList
{
    public interface IPListElement
    {
    }

    public class PListDict : Dictionary<string, IPListElement>, IPListElement
    {
    }

    public class PListArray : List<IPListElement>, IPListElement
    {
    }

    public class PListBool : IPListElement
    {
        public PListBool()
        {
        }

        public PListBool(bool value)
        {
            Value = value;
        }

        public bool Value { get; set; }
    }

    public class PListInteger : IPListElement
    {
        public PListInteger()
        {
        }

        public PListInteger(long value)
        {
            Value = value;
        }

        public long Value { get; set; }
    }

    public class PListString : IPListElement
    {
        public PListString()
        {
        }

        public PListString(string value)
        {
            Value = value;
        }

        public string Value { get; set; }
    }

    /// <summary>
    /// A value of a kind the framework never reads: kept as parsed so that saving writes it back unchanged.
    /// </summary>
    internal class PListOther : IPListElement
    {
        internal NSObject Native { get; set; }
    }

    internal static class PListConvert
    {
        internal static IPListElement FromNative(NSObject native)
        {
            NSDictionary dict = native as NSDictionary;
            if (dict != null)
            {
                PListDict result = new PListDict();
                foreach (KeyValuePair<string, NSObject> entry in dict)
                {
                    result.Add(entry.Key, FromNative(entry.Value));
                }
                return result;
            }

            NSArray array = native as NSArray;
            if (array != null)
            {
                PListArray result = new PListArray();
                result.AddRange(array.GetArray().Select(FromNative));
                return result;
            }

            NSString text = native as NSString;
            if (text != null)
            {
                return new PListString(text.Content);
            }

            NSNumber number = native as NSNumber;
            if (number != null && number.isBoolean())
            {
                return new PListBool(number.ToBool());
            }
            if (number != null && number.isInteger())
            {
                return new PListInteger(number.ToLong());
            }

            return new PListOther { Native = native };
        }

        internal static NSObject ToNative(IPListElement element)
        {
            PListDict dict = element as PListDict;
            if (dict != null)
            {
                NSDictionary result = new NSDictionary();
                foreach (KeyValuePair<string, IPListElement> entry in dict)
                {
                    result.Add(entry.Key, ToNative(entry.Value));
                }
                return result;
            }

            PListArray array = element as PListArray;
            if (array != null)
            {
                return new NSArray(array.Select(ToNative).ToArray());
            }

            PListString text = element as PListString;
            if (text != null)
            {
                return new NSString(text.Value);
            }

            PListBool flag = element as PListBool;
            if (flag != null)
            {
                return new NSNumber(flag.Value);
            }

            PListInteger integer = element as PListInteger;
            if (integer != null)
            {
                return new NSNumber(integer.Value);
            }

            return ((PListOther)element).Native;
        }
    }
}
