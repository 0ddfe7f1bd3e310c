namespace Telerik.TestingFramework.Interop
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Reflection;
  using System.Runtime.InteropServices;
  using System.Text;
  using System.IO;
  using Telerik.TestingFramework.Interop.Win32;
  using Telerik.TestingFramework.Extensions;

    /// <summary>
    /// Converts primitive types and vectors (arrays) of T to their byte[] representation for comunication with remote process and back.
    /// </summary>
    public static class UniversalConverter
    {
        /// <summary>
        /// Gets an empty byte[] array. No new arrays are created when using this property, safe for vector types conversion.
        /// </summary>
        public static byte[] EmptyByteArray
        {
            get
            {
                // The same zero-length instance is returned every time, so callers may compare
                // against it by reference to detect an empty result.
                return s_emptyByteArray;
            }
        }

        #region Converter caching

        private static readonly MethodInfo s_enumerableGetBytesMethodInfo;
        /// <summary>
        /// The first method named GetBytes with exactly one generic argument is taken. A second
        /// generic overload with that name would make this pick depend on reflection order, and it
        /// could bind the wrong method.
        /// </summary>
        private static readonly MethodInfo s_scalarGetBytesMethodInfo = typeof(UniversalConverter).GetAllMethods().FirstOrDefault(m => m.Name == "GetBytes" && m.GetGenericArguments().Length == 1); // Only one generic overload per single simple type conversion like ConverterToBytes<int>.Convert allowed
        private static readonly Dictionary<Type, MethodInfo> s_generatedMethodInfoDictionary_GetBytes = new Dictionary<Type, MethodInfo>();

        /// <summary>
        /// Convert object values to byte[] based on runtime type information.
        /// </summary>
        /// <param name="objValue">The object to convert to byte[] representation.</param>
        /// <returns>The byte[] converted value.</returns>
        public static byte[] GetBytesFromBoxedType(object objValue)
        {
          if (objValue == null)
          {
            // A null value has no runtime type to dispatch on, so null is passed straight back
            // instead of an empty array.
            return null;
          }

          var objType = objValue.GetType();

          if (typeof(IEnumerable<>).IsAssignableFrom(objType))
          {
            throw new NotImplementedException();
          }
          else
          {
            if (objType.IsType(typeof(Enum)))
            {
                // Enums are serialized through their underlying integral type, so an int-based
                // enum produces the same 4 bytes as the int itself.
                objType = Enum.GetUnderlyingType(objType);
            }

            MethodInfo generatedMethodInfo;
            // Dictionary is not thread-safe, so every lookup and insert must hold this lock.
            // Building the generic method outside it could add a duplicate key and throw.
            lock (s_generatedMethodInfoDictionary_GetBytes) // Thread lock because of method caching
            {
              if (!s_generatedMethodInfoDictionary_GetBytes.TryGetValue(objType, out generatedMethodInfo))
              {
                  generatedMethodInfo = s_scalarGetBytesMethodInfo.MakeGenericMethod(objType);
                  s_generatedMethodInfoDictionary_GetBytes.Add(objType, generatedMethodInfo);
              }
            }

            // Reflection wraps any exception thrown by the converter in a
            // TargetInvocationException, so callers see that type rather than the original.
            return (byte[])generatedMethodInfo.Invoke(null, new[] { objValue });
          }
        }

        private static readonly MethodInfo s_enumerableFromBytesMethodInfo;
        /// <summary>
        /// This has the same single-generic-overload rule as the GetBytes lookup above, applied to
        /// methods named FromBytes.
        /// </summary>
        private static readonly MethodInfo s_scalarFromBytesMethodInfo = typeof(UniversalConverter).GetAllMethods().FirstOrDefault(m => m.Name == "FromBytes" && m.GetGenericArguments().Length == 1); // Only one generic overload per single simple type conversion like ConverterFromBytes<int>.Convert allowed
        private static readonly Dictionary<Type, MethodInfo> s_fromBytesMethodInfoDictionary = new Dictionary<Type, MethodInfo>();
        private static readonly byte[] s_emptyByteArray = new byte[0];

        /// <summary>
        /// Convert from byte[] to typed object value.
        /// </summary>
        /// <param name="objectType">The object type to be initialized and returned.</param>
        /// <param name="buffer">The byte[] buffer to be converted.</param>
        /// <param name="uiOffset">Offset to start converting from byte[].</param>
        /// <returns>Boxed object value converted from byte[].</returns>
        public static object GetBoxedTypeFromBytes(Type objectType, byte[] buffer, UINT_PTR uiOffset = default(UINT_PTR))
        {
          // A missing type or buffer yields null rather than an exception.
          if (buffer == null || objectType == null)
          {
            return null;
          }

          if (typeof(IEnumerable<>).IsAssignableFrom(objectType))
          {
            throw new NotImplementedException();
          }
          else
          {
            MethodInfo generatedMethodInfo;
            lock (s_fromBytesMethodInfoDictionary) // Thread lock because of method caching
            {
              if (!s_fromBytesMethodInfoDictionary.TryGetValue(objectType, out generatedMethodInfo))
              {
                  generatedMethodInfo = s_scalarFromBytesMethodInfo.MakeGenericMethod(objectType);
                  s_fromBytesMethodInfoDictionary.Add(objectType, generatedMethodInfo);
              }
            }

            // The offset is boxed as UINT_PTR, so the argument list must keep matching the
            // FromBytes<T>(byte[], UINT_PTR) signature.
            return generatedMethodInfo.Invoke(null, new object[] { buffer, uiOffset });
          }
        }

      // This block forces the static constructor to register all supported Marshallable types
      static UniversalConverter()
      {
          #region StringFormat Converter

          // bool and char have no string formatter here, so they fall back to the default
          // ToString(), which ignores the format.
          UniversalConverter.ConverterToString<sbyte>.Convert = (sbyte v, string str) => { return v.ToString(str); };
          UniversalConverter.ConverterToString<byte>.Convert = (byte v, string str) => { return v.ToString(str); };
          UniversalConverter.ConverterToString<short>.Convert = (short v, string str) => { return v.ToString(str); };
          UniversalConverter.ConverterToString<ushort>.Convert = (ushort v, string str) => { return v.ToString(str); };
          UniversalConverter.ConverterToString<int>.Convert = (int v, string str) => { return v.ToString(str); };
          UniversalConverter.ConverterToString<uint>.Convert = (uint v, string str) => { return v.ToString(str); };
          UniversalConverter.ConverterToString<long>.Convert = (long v, string str) => { return v.ToString(str); };
          UniversalConverter.ConverterToString<ulong>.Convert = (ulong v, string str) => { return v.ToString(str); };
          UniversalConverter.ConverterToString<float>.Convert = (float v, string str) => { return v.ToString(str); };
          UniversalConverter.ConverterToString<double>.Convert = (double v, string str) => { return v.ToString(str); };
          UniversalConverter.ConverterToString<string>.Convert = (string v, string str) => { return v; };
          UniversalConverter.ConverterToString<DateTime>.Convert = (DateTime v, string str) => { return v.ToString(str); };
          UniversalConverter.ConverterToString<TimeSpan>.Convert = (TimeSpan v, string str) => { return v.ToString(); }; // v.ToString(str) throws exception, str value is ignored.

          UniversalConverter.ConverterFromString<sbyte>.Convert = sbyte.TryParse;
          UniversalConverter.ConverterFromString<byte>.Convert = byte.TryParse;
          UniversalConverter.ConverterFromString<bool>.Convert = bool.TryParse;
          UniversalConverter.ConverterFromString<char>.Convert = char.TryParse;
          UniversalConverter.ConverterFromString<short>.Convert = short.TryParse;
          UniversalConverter.ConverterFromString<ushort>.Convert = ushort.TryParse;
          UniversalConverter.ConverterFromString<int>.Convert = int.TryParse;
          UniversalConverter.ConverterFromString<uint>.Convert = uint.TryParse;
          UniversalConverter.ConverterFromString<long>.Convert = long.TryParse;
          UniversalConverter.ConverterFromString<ulong>.Convert = ulong.TryParse;
          UniversalConverter.ConverterFromString<float>.Convert = float.TryParse;
          UniversalConverter.ConverterFromString<double>.Convert = double.TryParse;
          // Strings pass through unchanged and always parse successfully.
          UniversalConverter.ConverterFromString<string>.Convert = (string strIn, out string strOut) => { strOut = strIn; return true; };
          UniversalConverter.ConverterFromString<DateTime>.Convert = DateTime.TryParse;
          UniversalConverter.ConverterFromString<TimeSpan>.Convert = TimeSpan.TryParse;

          #endregion

          #region Serialization Converter

          // A single byte needs no byte-order handling. The sbyte cast keeps the bit pattern, so
          // -1 becomes 0xFF.
          UniversalConverter.ConverterToBytes<sbyte>.Convert = (sbyte v) => { return new[] { (byte)v }; };
          UniversalConverter.ConverterToBytes<byte>.Convert = (byte v) => { return new[] { v }; };
          // BitConverter writes values in the platform's byte order, so both sides of the exchange
          // must share that order.
          UniversalConverter.ConverterToBytes<bool>.Convert = BitConverter.GetBytes;
          UniversalConverter.ConverterToBytes<char>.Convert = BitConverter.GetBytes;
          UniversalConverter.ConverterToBytes<short>.Convert = BitConverter.GetBytes;
          UniversalConverter.ConverterToBytes<ushort>.Convert = BitConverter.GetBytes;
          UniversalConverter.ConverterToBytes<int>.Convert = BitConverter.GetBytes;
          UniversalConverter.ConverterToBytes<uint>.Convert = BitConverter.GetBytes;
          UniversalConverter.ConverterToBytes<long>.Convert = BitConverter.GetBytes;
          UniversalConverter.ConverterToBytes<ulong>.Convert = BitConverter.GetBytes;
          UniversalConverter.ConverterToBytes<float>.Convert = BitConverter.GetBytes;
          UniversalConverter.ConverterToBytes<double>.Convert = BitConverter.GetBytes;
          // The text is stored as UTF-16 with no length prefix or terminator, so "ab" becomes 4
          // bytes.
          UniversalConverter.ConverterToBytes<string>.Convert = Encoding.Unicode.GetBytes;
          // Only Ticks are stored, so DateTime.Kind is not kept and a round trip gives Kind
          // Unspecified.
          UniversalConverter.ConverterToBytes<DateTime>.Convert = (DateTime v) => { return BitConverter.GetBytes(v.Ticks); };
          UniversalConverter.ConverterToBytes<TimeSpan>.Convert = (TimeSpan v) => { return BitConverter.GetBytes(v.Ticks); };
          // The array is copied so the result does not alias the caller's array.
          UniversalConverter.ConverterToBytes<byte[]>.Convert = (byte[] v) => { byte[] data = new byte[v.Length]; Buffer.BlockCopy(v, 0, data, 0, data.Length); return data; };

          UniversalConverter.ConverterFromBytes<sbyte>.Convert = (byte[] b, int i) => { return (sbyte)b[i]; };
          UniversalConverter.ConverterFromBytes<byte>.Convert = (byte[] b, int i) => { return b[i]; };
          UniversalConverter.ConverterFromBytes<bool>.Convert = BitConverter.ToBoolean;
          UniversalConverter.ConverterFromBytes<char>.Convert = BitConverter.ToChar;
          UniversalConverter.ConverterFromBytes<short>.Convert = BitConverter.ToInt16;
          UniversalConverter.ConverterFromBytes<ushort>.Convert = BitConverter.ToUInt16;
          UniversalConverter.ConverterFromBytes<int>.Convert = BitConverter.ToInt32;
          UniversalConverter.ConverterFromBytes<uint>.Convert = BitConverter.ToUInt32;
          UniversalConverter.ConverterFromBytes<long>.Convert = BitConverter.ToInt64;
          UniversalConverter.ConverterFromBytes<ulong>.Convert = BitConverter.ToUInt64;
          UniversalConverter.ConverterFromBytes<float>.Convert = BitConverter.ToSingle;
          UniversalConverter.ConverterFromBytes<double>.Convert = BitConverter.ToDouble;
          // A string consumes everything from the offset to the end of the buffer, so it can only
          // be the last field in a buffer.
          UniversalConverter.ConverterFromBytes<string>.Convert = delegate(byte[] b, int i) { return Encoding.Unicode.GetString(b, i, b.Length - i); };
          UniversalConverter.ConverterFromBytes<DateTime>.Convert = delegate(byte[] b, int i) { return new DateTime(BitConverter.ToInt64(b, i)); };
          UniversalConverter.ConverterFromBytes<TimeSpan>.Convert = delegate(byte[] b, int i) { return new TimeSpan(BitConverter.ToInt64(b, i)); };
          // Like string, this takes all remaining bytes from the offset onward, so it can only
          // come last.
          UniversalConverter.ConverterFromBytes<byte[]>.Convert = delegate(byte[] b, int i) { byte[] val = new byte[b.Length - i]; Buffer.BlockCopy(b, i, val, 0, val.Length); return val; };

          #endregion
      }
      #endregion

    #region UniversalConvertters

       /// <summary>
      /// Converts primitive types to their string representation.
      /// </summary>
      /// <remarks>
      /// Supported types: sbyte, byte, short, ushort, int, uint, long, ulong, float, double, string, DateTime, TimeSpan; any other type is converted by its ToString().
      /// </remarks>
      /// <typeparam name="T">A primitive type to be converted.</typeparam>
      /// <param name="value">Value of type T to be converted to string</param>
      /// <param name="strFormat">The format argument of the call T.ToString(). Currently valid for: numeric and DateTime types.</param>
      /// <returns>A string representation or the converted value.</returns>
      public static string ToString<T>(T value, string strFormat)
      {
          // Types without a registered formatter use the lazy default in ConverterToString, which
          // calls plain ToString().
          return UniversalConverter.ConverterToString<T>.Convert(value, strFormat);
      }

      /// <summary>
      /// Converts string to their primitive values.
      /// </summary>
      /// <typeparam name="T">One of: sbyte, byte, bool, char, short, ushort, int, uint, long, ulong, float, double, DateTime, TimeSpan.</typeparam>
      /// <param name="strValue">String representation value to be parsed.</param>
      /// <param name="value">Value of type T set after parsing.</param>
      /// <returns>True if parsing to type T was successful, otherwise false.</returns>
      public static bool TryParse<T>(string strValue, out T value)
      {
          // Only types registered in the static constructor have a parser. For any other T the
          // delegate is null and this call throws NullReferenceException.
          return UniversalConverter.ConverterFromString<T>.Convert(strValue, out value);
      }

      /// <summary>
      /// Converts an object of any type to its bytes[] representation.
      /// </summary>
      /// <typeparam name="T">T One of predefined types: sbyte, byte, bool, char, short, ushort, int, uint, long, ulong, float, double, string, DateTime, TimeSpan, any type that inherits ValueType (raw byte copy).</typeparam>
      /// <param name="value">Value of type T</param>
      /// <returns>Byte array representation of value. Result size is in range: 1 byte (minimum, for byte and sbyte) and requested sizeof(T) for all other types. Size is variable for strings, because they depend on string length.</returns>
      public static byte[] GetBytes<T>(this T value)
      {
          byte[] result = ConverterToBytes<T>.Convert(value);
          // Null and zero-length results both collapse to the shared EmptyByteArray, so an empty
          // string also comes back as that instance.
          if (result == null || result.Length == 0)
          {
              return EmptyByteArray;
          }
          else
          {
              return result;
          }
      }

      /// <summary>
      /// Copies all values bytes a single byte[].
      /// </summary>
      /// <typeparam name="T">One of: sbyte, byte, bool, char, short, ushort, int, uint, long, ulong, float, double, string, DateTime, TimeSpan, any type that inherits ValueType (raw byte copy).</typeparam>
      /// <param name="values">Enumerable of values.</param>
      /// <returns>Byte array of all values.</returns>
      public static byte[] GetArrayBytes<T>(this IEnumerable<T> values)
      {
          // Items are concatenated with no separators or lengths, so only fixed-size items can be
          // split apart again.
          MemoryStream stream = new MemoryStream();
          foreach (T obj in values)
          {
              byte[] b = GetBytes<T>(obj);
              stream.Write(b, 0, b.Length);
          }

          // An empty or all-empty sequence returns the shared empty instance instead of a new
          // zero-length array.
          if (stream.Length == 0) { return EmptyByteArray; }

          return stream.ToArray();
      }

      /// <summary>
      /// Converts a byte[] to a value of type T.
      /// </summary>
      /// <typeparam name="T">One of: sbyte, byte, bool, char, short, ushort, int, uint, long, ulong, float, double, string, DateTime, TimeSpan, any type that inherits ValueType (raw byte copy).</typeparam>
      /// <param name="uiStartIndex">Offset in the byte[] array where the requested type T begins.</param>
      /// <param name="buffer">A byte[] buffer to convert.</param>
      /// <returns>A value of type T</returns>
      public static T FromBytes<T>(this byte[] buffer, UINT_PTR uiStartIndex = default(UINT_PTR))
      {
          // The offset is narrowed to int, so it must fit in Int32.
          return ConverterFromBytes<T>.Convert(buffer, (int)uiStartIndex);
      }

      /// <summary>
      /// Vectors are Enumerables of simple types which are isomorphic when serialized to/from unmanaged code, like array[]. On each single item begins at ((int)index * sizeof(T)).
      /// </summary>
      /// <typeparam name="T">Instance of unmanaged, simple type like int, float or defined structure.</typeparam>
      /// <param name="buffer">Buffer to be serialized.</param>
      /// <param name="iStartIndex">Can be used to skip bytes from buffer start.</param>
      /// <param name="iCountOfT">Count of items of type T to be converted. Use -1 to include all bytes until the end buffer.</param>
      /// <returns>Enumerable of type T, assuming a vector is passed.</returns>
      public static T[] ArrayFromBytes<T>(this byte[] buffer, int iStartIndex = 0, int iCountOfT = -1) where T : struct
      {
          // The item stride is the marshaled size, which can differ from the managed size of a
          // struct.
          int typeSize = (int)MarshalHelper.SizeOf<T>();
          // This is the end position in bytes. For example, with start 4, count 3 and 4-byte
          // items, length = 4 + 3*4 = 16. With -1, the bytes after the start should be a whole
          // multiple of the item size, otherwise the last read runs past the buffer.
          int length = iStartIndex + (iCountOfT == -1 ? buffer.Length - iStartIndex : iCountOfT * typeSize);
          List<T> vector = new List<T>();

          // The loop stops on whichever comes first: the byte end, or the requested item count.
          for (int i = iStartIndex, j = 0; i < length && (iCountOfT == -1 || j < iCountOfT); j++)
          {
              T t = buffer.FromBytes<T>((UINT_PTR)i);
              vector.Add(t);
              i += typeSize;
          }

          return vector.ToArray();
      }

      /// <summary>
      /// Reads value from MemoryStream.
      /// </summary>
      /// <typeparam name="T">Instance of unmanaged, simple type like int, float or defined structure.</typeparam>
      /// <param name="stream">MemoryStream instance operation buffer.</param>
      /// <param name="value">Output value type member value.</param>
      public static void Read<T>(this MemoryStream stream, out T value) where T : struct
      {
        // This reads exactly the marshaled size of T and advances the stream position by that
        // amount.
        byte[] buffer = new byte[MarshalHelper.SizeOf<T>()];
        stream.Read(buffer, 0, buffer.Length);
        value = buffer.FromBytes<T>();
      }
      #endregion

      #region Serialization helpers

    /// <summary>
    /// Caches converter functions for conversion to string.
    /// </summary>
      static class ConverterToString<T>
      {
        /// <summary>
        /// One cached delegate exists per closed generic type, so each T has its own slot.
        /// </summary>
        private static Func<T, string, string> s_func;
        public static Func<T, string, string> Convert
        {
            get
            {
                // The fallback is created lazily for unregistered types. It ignores the format
                // string and does not check for null, so a null reference-type value throws here.
                if (s_func == null)
                {
                    s_func = new Func<T, string, string>((T v, string str) =>
                    {
                        return v.ToString();
                    });
                }
                return s_func;
            }
            set
            {
                s_func = value;
            }
        }
      }

    /// <summary>
    /// Caches converter functions for parsing from string.
    /// </summary>
    static class ConverterFromString<T>
      {
          public delegate bool TryParse(string strFormat, out T value);
          private static TryParse s_func;

          public static TryParse Convert
          {
              get
              {
                  // There is no fallback here: the getter returns null until a parser is
                  // registered for T.
                  return s_func;
              }
              set
              {
                  s_func = value;
              }
          }
      }

    static class ConverterToBytes<T>
    {
        private static Func<T, byte[]> s_convertFunc;
        public static unsafe Func<T, byte[]> Convert
        {
            get
            {
                if (s_convertFunc == null)
                {
                    s_convertFunc = new Func<T, byte[]>((T value) =>
                    {
                        // This is the fallback for types without a registered converter. The
                        // buffer is sized to the marshaled layout, and the bytes are produced by
                        // Marshal.StructureToPtr.
                        byte[] buffer = new byte[MarshalHelper.SizeOf<T>()];
                        // Pinning keeps the array from moving while unmanaged code writes through
                        // the pointer.
                        fixed (byte* ptr = buffer)
                        {
                            Marshal.StructureToPtr(value, (IntPtr)ptr, true);
                        }

                        return buffer;
                    });
                }
                return s_convertFunc;
            }
            set
            {
                s_convertFunc = value;
            }
        }
    }

    static class ConverterFromBytes<T>
    {
        private static Func<byte[], int, T> s_convertFunc;
        public static unsafe Func<byte[], int, T> Convert
        {
            get
            {
                if (s_convertFunc == null)
                {
                    // This is the fallback for types without a registered converter. At least
                    // SizeOf<T> bytes must remain after iStartIndex, because PtrToStructure reads
                    // that many bytes with no bounds check.
                    s_convertFunc = new Func<byte[], int, T>((byte[] buffer, int iStartIndex) =>
                    {
                        // The buffer stays pinned only for the duration of the read. The returned
                        // T is a copy, so it does not depend on the pin.
                        fixed (byte* ptr = buffer)
                        {
                            // The offset is added to the address as a pointer-sized integer. For
                            // example, an offset of 8 reads the struct starting at buffer[8].
                            return (T)Marshal.PtrToStructure((IntPtr)((UINT_PTR)ptr + (UINT_PTR)iStartIndex), typeof(T));
                        }
                    });
                }
                return s_convertFunc;
            }
            set
            {
                s_convertFunc = value;
            }
        }
    }

      #endregion
    }
}
