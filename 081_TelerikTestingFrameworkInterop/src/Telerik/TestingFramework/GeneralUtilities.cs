/*
 * Groups general helpers that share no state apart from a few static fields: a 32-bit byte hash,
 * point interpolation that feeds Bezier evaluation, a debug-only debugger trap, finalizer-thread
 * discovery, byte-size formatting, setter-name lookup from the call stack, Excel import over OLE
 * DB, separator-aware path joining, XML and binary (de)serialization, and named-mutex acquisition.
 * The XML readers all end in the byte-based ReadXmlFromBytes, and the XML writers all go through
 * WriteXml. Binary reads pass through a private binder that tolerates assembly version mismatches.
 * The mutex helpers share one set of access rights, and a static list keeps permanently acquired
 * mutexes alive.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Windows;
using System.Xml;

using Telerik.TestingFramework.Extensions;

#endregion

namespace Telerik.TestingFramework
{
    /// <summary>
    /// Provides utility functions.
    /// </summary>
    public static class GeneralUtilities
    {
        #region Methods - Hashing

        /// <summary>
        /// Computes the FNV1-Hash of the bytes.
        /// </summary>
        /// <param name="data">
        /// The bytes to compute the hash of.<br/>
        /// </param>
        /// <returns>
        /// The 32bit FNV1-Hash.<br/>
        /// </returns>
        public static int ComputeHash(params byte[] data)
        {
            // The multiply and the shift-adds are meant to wrap on overflow, and the starting
            // constant does not fit an int, so everything runs unchecked to keep the bit patterns
            // instead of throwing.
            unchecked
            {
                // Starting value for the FNV hash; the cast keeps its 32-bit pattern, which reads
                // as a negative int.
                int hashValue = (int) 2166136261;

                // Each byte is XORed into the low bits and the result is multiplied by the FNV
                // prime. An empty array skips the loop, while a null array throws when Length is
                // read.
                for (var i = 0; i < data.Length; i++)
                {
                    hashValue = (hashValue ^ data[i])*0x1000193;
                }

                // Final shift-add/shift-xor mixing spreads the influence of the last bytes across
                // all 32 bits. It runs even for empty input, so an empty array hashes to the mixed
                // start value rather than to the raw constant.
                hashValue += hashValue << 13;
                hashValue ^= hashValue >> 7;
                hashValue += hashValue << 3;
                hashValue ^= hashValue >> 17;
                hashValue += hashValue << 5;
                return hashValue;
            }
        }

        #endregion

        #region Methods - Math

        /// <summary>
        /// Calculates the linear interpolation between two points.
        /// </summary>
        /// <param name="a">
        /// The first point.<br/>
        /// </param>
        /// <param name="b">
        /// The second point.<br/>
        /// </param>
        /// <param name="t">
        /// The position along the interpolation where 0.0 would result in the first point and 1.0 would result in the second point.<br/>
        /// </param>
        /// <returns>
        /// The location of the point along the line determined by interpolating between the two control points.<br/>
        /// </returns>
        public static Point CalculateLinearInterpolation(Point a, Point b, double t)
        {
            // Each axis moves the fraction t of the way from a to b. For a=(0,0), b=(10,20) and
            // t=0.25 the result is (2.5,5). Values of t outside 0..1 extrapolate past the
            // endpoints.
            return new Point(a.X + ((b.X - a.X)*t), a.Y + ((b.Y - a.Y)*t));
        }

        /// <summary>
        /// Calculates the Bezier spline point resulting from the given set of control points, and the position along the curve.
        /// </summary>
        /// <param name="t">
        /// The position along the curve where 0.0 would result in the initial control point and 1.0 would result in the final control point.<br/>
        /// </param>
        /// <param name="controlPoints">
        /// The collection of control points to use when calculating the spline.<br/>
        /// </param>
        /// <returns>
        /// The location of the point along the set of control points that is determined by the value of t.<br/>
        /// </returns>
        public static Point CalculateSplinePoint(double t, IEnumerable<Point> controlPoints)
        {
            // ToArray gives a private array, so the in-place reduction below never touches the
            // caller's collection.
            var points = controlPoints.ToArray();
            var n = points.Length;
            // With no control points there is no curve, so the method throws an ArgumentException
            // that carries no message.
            if (n == 0)
            {
                throw new ArgumentException();
            }
            // Each pass replaces points[i] with the interpolation of itself and its right
            // neighbour, which shrinks the live prefix by one (De Casteljau). For P0,P1,P2 and
            // t=0.5, the first pass gives mid(P0,P1) and mid(P1,P2), and the second gives the
            // midpoint of those two.
            while (n > 1)
            {
                for (var i = 0; i < n - 1; i++)
                {
                    points[i] = CalculateLinearInterpolation(points[i], points[i + 1], t);
                }
                n--;
            }
            // After n-1 passes only index 0 is live. A single control point skips the loop and is
            // returned as is.
            return points[0];
        }

        #endregion

        #region Methods - Trapping

        /// <summary>
        /// Trap the current thread in the debugger if a debugger is attached.<br/>
        /// The trap is not active in a release build.
        /// </summary>
        [Conditional("DEBUG")]
        public static void DebugBreakForExamination(object obj0, object obj1 = null, params object[] anyObjects)
        {
            // Because of the Conditional attribute, builds without DEBUG drop the whole call,
            // including the evaluation of its arguments. The arguments are never read; when the
            // break hits they can be inspected in this frame.
            if (Debugger.IsAttached)
                Debugger.Break();
        }

        #endregion

        #region Methods - Unit Serialization and Formatting

        /// <summary>
        /// Finds the thread that the GC finalizer runs on.
        /// </summary>
        public static Thread FindFinalizerThread()
        {
            // The thread is cached in a static field, so the collection below only runs until the
            // first decoy has been finalized.
            if (FinalizerDecoy._finalizerThread == null)
            {
                // The decoy is never referenced, so a forced collection makes it eligible, and
                // waiting for pending finalizers blocks until its destructor has run on the
                // finalizer thread.
                new FinalizerDecoy();
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            // The field is set only by the decoy's destructor, so this returns null if that
            // finalizer has not run by now.
            return FinalizerDecoy._finalizerThread;
        }

        /// <summary>
        /// Exists only so its destructor runs on the finalizer thread and records that thread.
        /// </summary>
        private class FinalizerDecoy
        {
            public static Thread _finalizerThread = null;

            ~FinalizerDecoy()
            {
                // Finalizers run on the runtime's finalizer thread, so the current thread at this
                // point is the one being searched for.
                _finalizerThread = Thread.CurrentThread;
            }
        }

        /// <summary>
        /// Formats the byte count in appropriate units.
        /// </summary>
        /// <param name="ulByteCount">
        /// The number of bytes to format.<br/>
        /// </param>
        /// <param name="units">
        /// Outputs the number of units that the byte count consitutes.<br/>
        /// </param>
        /// <param name="strUnitName">
        /// Outputs the suggested unit's shorthand name.<br/>
        /// </param>
        /// <param name="uiDivisor">
        /// The divisor to use when dividing bytes into higher units.<br/>
        /// </param>
        public static void FormatByteSize(ulong ulByteCount, out decimal units, out string strUnitName, uint uiDivisor = 1024)
        {
            // Exactly one byte gets the singular name; every other count, zero included, goes
            // through the loop and uses the plural "bytes".
            if (ulByteCount == 1)
            {
                units = Decimal.One;
                strUnitName = "byte";
                return;
            }

            // The divisor is converted to decimal so each division keeps its fractional part.
            var unit = (decimal) uiDivisor;
            units = ulByteCount;
            var unitNameIndex = 0;

            // Division continues while the value is strictly greater than the divisor. With 1024,
            // 1536 becomes 1.5 "KB", but exactly 1024 stays 1024 "bytes". A divisor of 0 or 1
            // never divides and always yields bytes.
            while (uiDivisor > 1 && units > uiDivisor)
            {
                units /= unit;
                unitNameIndex++;
            }

            // The index equals the number of divisions. With 1024 even ulong.MaxValue stops at 16
            // after six divisions (index 6, "EB"). A divisor small enough to need a seventh
            // division runs past the table and throws.
            strUnitName = s_strByteCountUnitNames[unitNameIndex];
        }

        /// <summary>
        /// Seven unit names, ordered by the number of divisions applied.
        /// </summary>
        private static readonly String[] s_strByteCountUnitNames = new[] {"bytes", "KB", "MB", "GB", "TB", "PB", "EB"};

        /// <summary>
        /// Gets the name of the property that called this function.<br/>
        /// </summary>
        public static String GetCallerPropertyName()
        {
            // Frame 0 is this method and frame 1 its caller, so frame 2 is the caller's caller.
            // This covers a setter that calls a helper, which in turn calls this method.
            var callerMethod = new StackFrame(2).GetMethod();
            // Property accessors carry the SpecialName attribute; checking it before the "set_"
            // prefix excludes ordinary methods that merely begin with that text.
            if ((callerMethod.Attributes & MethodAttributes.SpecialName) != 0)
            {
                var strName = callerMethod.Name;
                if (strName.StartsWith("set_"))
                {
                    // Removes the four characters of "set_", so "set_Title" yields "Title".
                    return strName.Substring(4);
                }
            }

            // Fallback: scans the whole stack from the innermost frame outward and takes the first
            // setter found, however deep the helper chain is.
            foreach (var frame in new StackTrace().GetFrames())
            {
                callerMethod = frame.GetMethod();
                if ((callerMethod.Attributes & MethodAttributes.SpecialName) != 0)
                {
                    var strName = callerMethod.Name;
                    if (strName.StartsWith("set_"))
                    {
                        return strName.Substring(4);
                    }
                }
            }

            // No setter anywhere on the stack (for example, a call from a getter or an ordinary
            // method) is treated as misuse.
            throw new InvalidOperationException("GetCallerPropertyName() was not called in the stack frame of a property's set-accessor.");
        }

        /// <summary>
        /// Grabs the contents of an excel file as a data set, each worksheet becomes a data table with the same name.
        /// </summary>
        /// <param name="strFileName">
        /// The full path to the excel sheet.<br/>
        /// </param>
        /// <param name="bHasHeaders">
        /// Specifies whether the first row of data in the spreadsheet contains headers.
        /// </param>
        public static DataSet ImportExcelAsDataSet(string strFileName, bool bHasHeaders = true)
        {
            // The HDR value tells the Excel OLE DB driver whether the first row supplies column
            // names.
            var strHDR = bHasHeaders ? "Yes" : "No";

            var builder = new OleDbConnectionStringBuilder {DataSource = strFileName};
            // The extension is lower-cased before the check, so ".XLSX" also selects the ACE
            // provider; every other extension, ".xls" included, goes to the Jet provider.
            if (Path.GetExtension(strFileName).ToLower() == ".xlsx")
            {
                builder.Provider = "Microsoft.ACE.OLEDB.12.0";
                builder["Extended Properties"] = "Excel 12.0;HDR={0};IMEX=1".FormatWith(strHDR);
            }
            else
            {
                builder.Provider = "Microsoft.Jet.OLEDB.4.0";
                builder["Extended Properties"] = "Excel 8.0;HDR={0};IMEX=1".FormatWith(strHDR);
            }

            var ds = new DataSet();

            using (var conn = new OleDbConnection(builder.ConnectionString))
            {
                conn.Open();
                // The four restrictions are catalog, schema, table name and table type; only the
                // type is fixed, to "TABLE", so each returned row describes one worksheet or named
                // range.
                foreach (DataRow row in conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] {null, null, null, "TABLE"}).Rows)
                {
                    // The DataTable takes the schema's TABLE_NAME exactly as returned, so the
                    // caller looks tables up by that name.
                    var strWorksheetName = row["TABLE_NAME"].ToString();
                    var dataTable = new DataTable(strWorksheetName);
                    // The table is added to the set before it is filled; the connection stays open
                    // for every worksheet and is closed by the using block after the last one.
                    ds.Tables.Add(dataTable);

                    // Load the data
                    var adapter = new OleDbDataAdapter(new OleDbCommand("SELECT * FROM [{0}]".FormatWith(strWorksheetName.Replace("]", "]]")), conn) {CommandType = CommandType.Text
                                                                                                                                  });
                    // The SELECT above wraps the name in brackets and doubles any ']' inside it,
                    // so a worksheet name containing ']' still forms one quoted identifier.
                    adapter.Fill(dataTable);
                }
            }

            return ds;
        }

        #endregion

        #region Methods - File Paths

        /// <summary>
        /// Joins the given path components together using the win32 backslash character, never including repeated backslashes.<br/>
        /// </summary>
        /// <remarks>
        /// Similar to Path.Combine, yet supports more than two path components and doesnt consider the root of any element as a reset or implicit ending.<br/>
        /// </remarks>
        /// <param name="bIncludeTrailingBackslash">
        /// Specifies whether to include the train backslash at the end of the path.<br/>
        /// </param>
        /// <param name="components">
        /// The components of the path.<br/>
        /// </param>
        public static String PathJoin(bool bIncludeTrailingBackslash, params String[] components)
        {
            // Backslash form of the general join below; note the reversed argument order of that
            // overload.
            return PathJoin(components, @"\", bIncludeTrailingBackslash);
        }

        /// <summary>
        /// Joins the given components together using the given separator character.
        /// </summary>
        /// <remarks>
        /// Provides for path joining.<br/>
        /// </remarks>
        /// <param name="strSeparator">
        /// The separator between each component.<br/>
        /// </param>
        /// <param name="bIncludeTrailingSeparator">
        /// Specifies whether to include the trailing separator at the end of the joined string.<br/>
        /// </param>
        /// <param name="components">
        /// The components to join.<br/>
        /// </param>
        public static String PathJoin(this IEnumerable<String> components, String strSeparator, bool bIncludeTrailingSeparator)
        {
            // The separator goes in front of every component except the first, so it only ever
            // appears between parts; an empty sequence yields an empty string, or just the
            // separator when a trailing one is requested.
            var strBuilder = new StringBuilder();

            var bFirstString = true;
            foreach (var strRawString in components)
            {
                // A component for which TrimToNull yields null aborts the whole join, so no caller
                // gets a path with an empty segment.
                var strString = strRawString.TrimToNull();
                if (strString == null)
                {
                    throw new ArgumentException("One of the component strings was null or empty.", "components");
                }

                if (!bFirstString)
                {
                    strBuilder.Append(strSeparator);
                }

                var startIndex = 0;
                var endIndex = strString.Length - 1;

                // Skip leading backslash chars
                if (!bFirstString && strString.StartsWith(strSeparator))
                {
                    // The first component keeps its leading separator so a rooted or UNC start
                    // survives; later components lose one leading separator because one was just
                    // appended.
                    startIndex += strSeparator.Length;
                }

                // Skip trailing backslash chars
                if (strString.EndsWith(strSeparator))
                {
                    // Only one separator is stripped from each end, so a component beginning with
                    // two separators keeps the second.
                    endIndex -= strSeparator.Length;
                }

                // endIndex is the position of the last character to keep. Joining "C:\", "\dir\"
                // and "file.txt" gives "C:", then "\dir", then "\file.txt", that is
                // "C:\dir\file.txt".
                strBuilder.Append(strString.SubstringToIndex(startIndex, endIndex));

                bFirstString = false;
            }

            // Equip the trailing backslash
            if (bIncludeTrailingSeparator)
            {
                // Added once after the loop, so it never doubles with a component's own trailing
                // separator, which was already stripped.
                strBuilder.Append(strSeparator);
            }

            return strBuilder.ToString();
        }

        #endregion

        #region Methods - Serialization

        /// <summary>
        /// Returns the object graph deserialized from the in memory xml.<br/>
        /// </summary>
        /// <param name="buffer">
        /// The xml content to deserialize.<br/>
        /// </param>
        /// <param name="type">
        /// The expected type of the root element within the xml.<br/>
        /// </param>
        /// <param name="knownTypes">
        /// Specifies the object graph's known types, or null to use only the default known types.<br/>
        /// </param>
        /// <param name="encoding">
        /// Specifies the text encoding of the serialized data, or null to use UTF8 encoding.<br/>
        /// </param>
        /// <returns>
        /// The object graph's root element.<br/>
        /// </returns>
        public static object ReadXmlFromBytes(byte[] buffer, Type type, IEnumerable<Type> knownTypes = null, Encoding encoding = null)
        {
            // The bytes are decoded to text with the given encoding, UTF-8 by default, and then
            // parsed by an XmlReader over a StringReader.
            using (var reader = new StringReader((encoding ?? Encoding.UTF8).GetString(buffer)))
            using (var xmlReader = XmlReader.Create(reader))
            {
                // A null knownTypes becomes an empty sequence, so only the root type and the
                // serializer's default known types can be resolved.
                return new DataContractSerializer(type, knownTypes ?? Enumerable.Empty<Type>()).ReadObject(xmlReader);
            }
        }

        /// <summary>
        /// Returns the object graph deserialized from the in memory xml.<br/>
        /// </summary>
        /// <param name="buffer">
        /// The xml content to deserialize.<br/>
        /// </param>
        /// <param name="objGraphRoot">
        /// Returns the object graph's root element.<br/>
        /// </param>
        /// <param name="knownTypes">
        /// Specifies the object graph's known types, or null to use only the default known types.<br/>
        /// </param>
        /// <param name="encoding">
        /// Specifies the text encoding of the serialized data, or null to use UTF8 encoding.<br/>
        /// </param>
        public static void ReadXmlFromBytes<T>(byte[] buffer, out T objGraphRoot, IEnumerable<Type> knownTypes = null, Encoding encoding = null)
        {
            // A root of another type throws InvalidCastException here.
            objGraphRoot = (T) ReadXmlFromBytes(buffer, typeof (T), knownTypes, encoding);
        }

        /// <summary>
        /// Returns the object graph deserialized from the in memory xml.<br/>
        /// </summary>
        /// <param name="strRawXml">
        /// The xml content to deserialize.<br/>
        /// </param>
        /// <param name="type">
        /// The expected type of the root element within the xml.<br/>
        /// </param>
        /// <param name="knownTypes">
        /// Specifies the object graph's known types, or null to use only the default known types.<br/>
        /// </param>
        /// <param name="encoding">
        /// Specifies the text encoding of the serialized data, or null to use UTF8 encoding.<br/>
        /// </param>
        /// <returns>
        /// The object graph's root element.<br/>
        /// </returns>
        public static object ReadXml(String strRawXml, Type type, IEnumerable<Type> knownTypes = null, Encoding encoding = null)
        {
            // Encodes with the same encoding that ReadXmlFromBytes will use to decode, so the text
            // reaches the parser unchanged.
            return ReadXmlFromBytes((encoding ?? Encoding.UTF8).GetBytes(strRawXml), type, knownTypes, encoding);
        }

        /// <summary>
        /// Returns the object graph deserialized from the xml within a file.<br/>
        /// </summary>
        /// <param name="strPath">
        /// The path to the file containing xml.<br/>
        /// </param>
        /// <param name="objGraphRoot">
        /// Returns the object graph's root element.<br/>
        /// </param>
        /// <param name="knownTypes">
        /// Specifies the object graph's known types, or null to use only the default known types.<br/>
        /// </param>
        /// <param name="encoding">
        /// Specifies the text encoding of the serialized data, or null to use UTF8 encoding.<br/>
        /// </param>
        public static void ReadXmlFile<T>(String strPath, out T objGraphRoot, IEnumerable<Type> knownTypes = null, Encoding encoding = null)
        {
            // Relative paths resolve against the current working directory.
            var objGraphText = File.ReadAllText(Path.GetFullPath(strPath), encoding ?? Encoding.UTF8);
            objGraphRoot = (T) ReadXml(objGraphText, typeof (T), knownTypes ?? Enumerable.Empty<Type>(), encoding);
        }

        /// <summary>
        /// Deserializes the root element from a buffer containing binary data.<br/>
        /// </summary>
        /// <param name="buffer">
        /// The buffer containing the binary form of the serialized data.<br/>
        /// </param>
        /// <returns>
        /// The deserialized root element.<br/>
        /// </returns>
        public static object SerializeFromBytes(byte[] buffer)
        {
            // A null buffer yields null, mirroring SerializeToBytes, which returns null for a null
            // object.
            if (buffer == null)
            {
                return null;
            }

            using (var memory = new MemoryStream())
            {
                // The custom binder lets types be resolved even when the loaded assembly's version
                // differs from the one recorded in the stream.
                var formatter = new BinaryFormatter
                                {
                                    AssemblyFormat = FormatterAssemblyStyle.Simple,
                                    Binder = new VersionlessSerializationBinder()
                                };

                // Writing leaves the position at the end, so the rewind is needed or Deserialize
                // would start with nothing to read.
                memory.Write(buffer, 0, buffer.Length);
                memory.Seek(0, SeekOrigin.Begin);

                return formatter.Deserialize(memory);
            }
        }

        /// <summary>
        /// Binds each serialized type name first exactly and then against any loaded assembly with
        /// the same simple name, ignoring version.
        /// </summary>
        private class VersionlessSerializationBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = null;

                try
                {
                    // Exact binding uses the full name as recorded. Any exception is swallowed so
                    // that a failure only means falling through to the looser search.
                    type = Type.GetType("{0}, {1}".FormatWith(typeName, assemblyName));
                }
                catch
                {
                }

                // Fall back to binding against an already loaded assembly of any version
                if (type == null)
                {
                    // Without a comma the assembly name carries no version metadata to strip, and
                    // null is returned.
                    var bareAssemblyIndex = assemblyName.IndexOf(',');
                    if (bareAssemblyIndex != -1)
                    {
                        // So we chop off the portion that identifies the metadata of the assembly that the type is loaded from
                        var strBareAssemblyName = assemblyName.Left(bareAssemblyIndex + 1);

                        // Subscribed only for the duration of the lookup, so assembly loads
                        // triggered while resolving the type (such as generic arguments) are
                        // redirected to loaded versions; the finally block always removes it.
                        AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
                        try
                        {
                            // Assemblies that resolve may not have the version required, so we grab the first known version to get the type from
                            var correctVersionAssembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.FullName.StartsWith(strBareAssemblyName));
                            // The comparison uses the prefix up to and including the first comma,
                            // so "Foo," does not match an assembly named "FooBar".
                            if (correctVersionAssembly != null)
                            {
                                if (typeName.Contains(@"Version"))
                                {
                                    var typeGenericsNamesList = typeName.Split(new[] {','});
                                    var strBuilder = new StringBuilder();

                                    typeGenericsNamesList.ForEach(x =>
                                                                  {
                                                                      if (!x.Contains(@"Version"))
                                                                      {
                                                                          strBuilder.Append(x + ",");
                                                                      }
                                                                  });
                                    // Every kept piece was appended with a comma, so the last one
                                    // is trimmed; pieces keep their leading spaces, which
                                    // preserves the original spacing.
                                    typeName = strBuilder.ToString().TrimEnd(new[] {','});
                                }

                                // throwOnError is true, so a missing type raises an exception that
                                // the catch below logs, and null is returned.
                                type = correctVersionAssembly.GetType(typeName, true);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Binding failures are only traced, never rethrown, so the caller
                            // receives null for this type.
                            Trace.WriteLine("Error trying to bind to type: " + typeName + " Exception: " + ex.Message);
                        }
                        finally
                        {
                            // Removing the handler in finally keeps it from lingering after a
                            // failed lookup.
                            AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;
                        }
                    }
                }

                return type;
            }

            private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
            {
                // Uses the same "name," prefix match as BindToType: any loaded version of the
                // requested assembly satisfies the request.
                var bareAssemblyIndex = args.Name.IndexOf(',');
                if (bareAssemblyIndex != -1)
                {
                    var correctVersionAssemblyName = args.Name.Left(bareAssemblyIndex + 1);
                    var correctVersionAssembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.FullName.StartsWith(correctVersionAssemblyName));
                    if (correctVersionAssembly != null)
                    {
                        return correctVersionAssembly;
                    }
                }

                // Null lets the runtime report its normal load failure.
                return null;
            }
        }

        /// <summary>
        /// Deserializes the root element from a buffer containing binary data.<br/>
        /// </summary>
        /// <param name="buffer">
        /// The buffer containing the binary form of the serialized data.<br/>
        /// </param>
        /// <param name="value">
        /// Returns the deserialized root element.<br/>
        /// </param>
        public static void SerializeFromBytes<T>(byte[] buffer, out T value) where T : new()
        {
            var deser = SerializeFromBytes(buffer);
            // A null buffer or a root that is not a T both fall back to a fresh T; exceptions from
            // deserialization still propagate.
            if (deser != null && typeof (T).IsAssignableFrom(deser.GetType()))
            {
                value = (T) deser;
            }
            else
            {
                value = new T();
            }
        }

        /// <summary>
        /// Deserializes the root element from a binary file.<br/>
        /// </summary>
        /// <param name="strFilePath">
        /// The path to the file containing the serialized data.<br/>
        /// </param>
        /// <param name="value">
        /// Returns the deserialized root element.<br/>
        /// </param>
        public static void SerializeFromFile<T>(String strFilePath, out T value) where T : new()
        {
            // A missing file is not an error: the caller gets a newly constructed T.
            if (File.Exists(strFilePath))
            {
                SerializeFromBytes(File.ReadAllBytes(strFilePath), out value);
            }
            else
            {
                value = new T();
            }
        }

        /// <summary>
        /// Serializes the object graph as an array of bytes.
        /// </summary>
        /// <param name="obj">
        /// The object graph to serialize.<br/>
        /// </param>
        public static byte[] SerializeToBytes(object obj)
        {
            // Null yields null, so SerializeFromBytes reverses the round trip to null.
            if (obj == null)
            {
                return null;
            }

            using (var memory = new MemoryStream())
            {
                // The Simple assembly format matches the style that SerializeFromBytes uses when
                // reading.
                new BinaryFormatter {AssemblyFormat = FormatterAssemblyStyle.Simple}.Serialize(memory, obj);
                // ToArray copies the stream's entire contents regardless of its current position.
                return memory.ToArray();
            }
        }

        /// <summary>
        /// Serializes the object and its descendants to a file.<br/>
        /// </summary>
        /// <param name="strFilePath">
        /// The file to write the serialized data to.<br/>
        /// </param>
        /// <param name="obj">
        /// The root object to serialize.<br/>
        /// </param>
        public static void SerializeToFile(String strFilePath, object obj)
        {
            // A null object produces a null buffer, which File.WriteAllBytes rejects with
            // ArgumentNullException, so obj must not be null.
            var objBuffer = SerializeToBytes(obj);
            File.WriteAllBytes(strFilePath, objBuffer);
        }

        #endregion

        #region Methods - Swaps

        /// <summary>
        /// Swaps the values of the two given variables.
        /// </summary>
        /// <param name="lhs">
        /// The first object to swap.
        /// </param>
        /// <param name="rhs">
        /// The second object to swap.
        /// </param>
        public static void Swap<T>(ref T lhs, ref T rhs)
        {
            // Works through a temporary, so both references must point at writable variables of
            // the same type T.
            var temp = lhs;
            lhs = rhs;
            rhs = temp;
        }

        #endregion

        #region Methods - Concurrency

        /// <summary>
        /// Tries to grab a mutex.
        /// </summary>
        /// <param name="strMutexName">
        /// The named mutex to grab.<br/>
        /// </param>
        /// <param name="mutex">
        /// Outputs the mutex if the function returns true.<br/>
        /// </param>
        /// <returns>
        /// A boolean that specifies whether the mutex was successfully acquired.<br/>
        /// </returns>
        public static bool TryAcquireNamedMutex(String strMutexName, out Mutex mutex)
        {
            // The out value is null unless ownership is actually held when the method returns.
            mutex = null;

            var grabbed = false;
            try
            {
                //
                // If the mutex already exists, the whole point is that we just want to see if we can acquire it.
                //

                mutex = Mutex.OpenExisting(strMutexName, s_essentialMutexRights);
                // A zero timeout tests ownership without blocking. An abandoned mutex counts as
                // acquired.
                grabbed = mutex.WaitOneTrapAbandonment(0);
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                //
                // If the mutex has to be created, one must explicitly provide an ACL that the mutex should have to *avoid* the potential UnauthorizedAccessException's
                // http://msdn.microsoft.com/en-us/library/system.threading.mutex.mutex.aspx
                //

                var mutexSecurity = new MutexSecurity();
                // The new mutex grants Everyone the same rights later used by OpenExisting, so
                // other accounts can open and acquire it.
                mutexSecurity.AddAccessRule(new MutexAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), s_essentialMutexRights, AccessControlType.Allow));
                try
                {
                    bool created;
                    // initiallyOwned is true, so created==true means this thread already owns the
                    // mutex.
                    mutex = new Mutex(true, strMutexName, out created, mutexSecurity);
                    // If another process created the mutex between the failed open and this call,
                    // created is false and a non-blocking wait decides ownership instead.
                    grabbed = created || mutex.WaitOneTrapAbandonment(0);
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
            catch (UnauthorizedAccessException)
            {
            }

            // A mutex that was opened but not acquired is closed here, so callers never receive a
            // handle they do not own.
            if (!grabbed && mutex != null)
            {
                mutex.Close();
                mutex = null;
            }

            return grabbed;
        }

        /// <summary>
        /// Synchronize allows waiting on the mutex and Modify allows releasing it; OpenExisting and
        /// the access rule both use this same set.
        /// </summary>
        private static readonly MutexRights s_essentialMutexRights = MutexRights.Modify | MutexRights.TakeOwnership | MutexRights.Synchronize;

        /// <summary>
        /// Tries to grab a mutex and holds onto it until the application terminates.<br/>
        /// </summary>
        /// <param name="strMutexName">
        /// The named mutex to grab.<br/>
        /// </param>
        /// <returns>
        /// A boolean that specifies whether the mutex was successfully acquired.<br/>
        /// </returns>
        public static bool TryAcquirePermanentNamedMutex(String strMutexName)
        {
            Mutex mutex;
            // Mutex ownership belongs to the calling thread, so only this thread can release the
            // mutex.
            var grabbed = TryAcquireNamedMutex(strMutexName, out mutex);

            if (grabbed)
            {
                // The list is shared by all callers and List is not thread-safe, hence the lock.
                lock (s_permanentMutexes)
                {
                    s_permanentMutexes.Add(mutex);
                }
            }

            return grabbed;
        }

        /// <summary>
        /// Keeps acquired mutexes referenced so they are never collected or closed; entries are
        /// only added, never removed.
        /// </summary>
        private static List<Mutex> s_permanentMutexes = new List<Mutex>();

        /// <summary>
        /// Waits for the mutex to be signaled, trapping abandoned mutex exceptions.
        /// </summary>
        /// <param name="mutex">
        /// The mutex to wait on.<br/>
        /// </param>
        /// <param name="millisecondsTimeout">
        /// The timeout in milliseconds to wait on the mutex to be signaled.<br/>
        /// </param>
        public static bool WaitOneTrapAbandonment(this Mutex mutex, int millisecondsTimeout)
        {
            var grabbed = false;
            try
            {
                // A timeout of 0 returns immediately; Timeout.Infinite blocks until the mutex is
                // signaled.
                grabbed = mutex.WaitOne(millisecondsTimeout);
            }
            catch (AbandonedMutexException)
            {
                // The exception is raised when a previous owner exited without releasing, and the
                // waiting thread still gains ownership, so the result is true.
                grabbed = true;
            }
            return grabbed;
        }

        #endregion

        #region Methods - Unit Serialization and Formatting

        /// <summary>
        /// Dumps the object graph to an xml string.<br/>
        /// </summary>
        /// <param name="objGraphRoot">
        /// Specifies the object graph's root object.<br/>
        /// </param>
        /// <returns>
        /// An xml string containing the serialized object graph.<br/>
        /// </returns>
        public static String WriteXml(object objGraphRoot)
        {
            var output = new StringBuilder();

            using (var xmlWriter = XmlWriter.Create(output))
            {
                // The serializer is built for the runtime type of the root; a null root throws on
                // GetType.
                new DataContractSerializer(objGraphRoot.GetType()).WriteObject(xmlWriter, objGraphRoot);
                // Flushing before reading the StringBuilder ensures that all buffered output has
                // reached it.
                xmlWriter.Flush();

                return output.ToString();
            }
        }

        /// <summary>
        /// Dumps the object graph to an array of bytes.<br/>
        /// </summary>
        /// <param name="objGraphRoot">
        /// Specifies the object graph's root object.<br/>
        /// </param>
        /// <param name="encoding">
        /// Specifies the encoding to use to encode the string into a buffer.<br/>
        /// </param>
        /// <remarks>
        /// This function encodes the string as described within <see cref="WriteXml"/>.<br/>
        /// </remarks>
        public static byte[] WriteXmlToBytes(object objGraphRoot, Encoding encoding = null)
        {
            // The XML text from WriteXml is encoded with the given encoding, UTF-8 by default.
            return (encoding ?? Encoding.UTF8).GetBytes(WriteXml(objGraphRoot));
        }
        
        /// <summary>
        /// Dumps the object graph to an xml file.<br/>
        /// </summary>
        /// <param name="objGraphRoot">
        /// Specifies the object graph's root object.<br/>
        /// </param>
        /// <returns>
        /// The path to the temporary file that the serialized object graph was exported to.
        /// </returns>
        /// <remarks>
        /// This function encodes the string as described within <see cref="WriteXml"/>.<br/>
        /// </remarks>
        public static String WriteXmlFile(object objGraphRoot, string strPath = null)
        {
            // A null or whitespace path selects a new temporary file, which GetTempFileName
            // creates empty; any other path is made absolute against the working directory.
            var strDstPath = strPath.IsNullOrWhiteSpace() ? Path.GetTempFileName() : Path.GetFullPath(strPath);
            var fileInfo = new FileInfo(strDstPath);
            // Missing parent directories are created so the write below does not fail on them.
            if (!fileInfo.Directory.Exists)
            {
                fileInfo.Directory.Create();
            }
            var strXml = WriteXml(objGraphRoot);
            // Overwrites any existing file; the absolute path is returned so a temporary
            // destination can be found again.
            File.WriteAllText(strDstPath, strXml);
            return strDstPath;
        }

        #endregion
    }
}
