/*
 * A static toolbox for the test framework with several independent groups of helpers: a byte hash,
 * point interpolation along a curve, byte-size formatting, a setter-name lookup from the call
 * stack, Excel import, path joining, XML and binary (de)serialization, and cross-process named
 * mutexes. The XML readers all funnel into ReadXmlFromBytes, and the XML writers all build on
 * WriteXml. Binary reading goes through SerializeFromBytes and the private binder so that type
 * bindings ignore assembly versions. Mutex acquisition shares one set of access rights, and a
 * static list keeps permanently acquired mutexes alive. The only other shared state is the cached
 * finalizer thread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Xml;
using System.Windows;
using System.Runtime.Serialization;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Security.Principal;
using Telerik.TestingFramework.Extensions;
using System.Security.AccessControl;
using System.Data.OleDb;
using System.Data;
using System.Threading;

namespace Telerik.TestingFramework {
	public static class GeneralUtilities {
		/// <summary>
		/// Because of params, callers can write ComputeHash(1, 2, 3). An empty array still yields a
		/// hash, taken from the seed after the final mixing steps.
		/// </summary>
		public static int ComputeHash(params byte[] data) {
			//FNV1a algorithm:
			int hash = unchecked((int)2166136261);
			for(int i = 0; i < data.Length; ++i) {
				unchecked {
					// Each byte is XORed in and then multiplied, with the product wrapping on
					// overflow inside unchecked.
					hash = (hash ^ data[i]) * 16777619;
				}
			}
			// These shift-add and shift-xor steps spread the bits of the loop result further
			// before it is returned.
			hash += hash << 13;
			hash ^= hash >> 7;
			hash += hash << 3;
			hash ^= hash >> 17;
			hash += hash << 5;
			return hash;
		}

		/// <summary>
		/// At t = 0 the result is a and at t = 1 it is b. Values outside 0..1 extrapolate along the
		/// line; for example a=(0,0), b=(10,4), t=0.5 gives (5,2).
		/// </summary>
		public static Point CalculateLinearInterpolation(Point a, Point b, double t) {
			//See http://www.youtube.com/watch?v=qy7c3XDN6mo@t=38m30s
			return new Point(a.X + ((b.X - a.X) * t), a.Y + ((b.Y - a.Y) * t));
		}

		/// <summary>
		/// http://www.youtube.com/watch?v=qy7c3XDN6mo
		/// </summary>
		public static Point CalculateSplinePoint(double t, IEnumerable<Point> controlPoints) {
			//One time read into local buffer:
			Point[] localBuffer = controlPoints.ToArray();
			// An n-point polygon takes n-1 passes, each one shorter than the last, so the work is
			// quadratic in the number of points.
			int numPoints = localBuffer.Length;
			if(numPoints == 0)
				throw new ArgumentException();
			// Writing localBuffer[i] in place is fine because the same step reads localBuffer[i +
			// 1] before that slot is overwritten. With three points, pass one leaves two blended
			// points and pass two leaves one, in localBuffer[0].
			while(numPoints > 1) {
				//For some temporaries inside of the loop, we'll just modify and
				//effectively reinterpret the two-point control polygon's
				//endpoint positions into the next (smaller) polygon's.
				for(int i = 0; i < numPoints - 1; ++i)
					localBuffer[i] = CalculateLinearInterpolation(localBuffer[i],
																  localBuffer[i + 1],
																  t);
				--numPoints;
			}
			return localBuffer[0];
		}

		/// <summary>
		/// With the Conditional attribute, calls and their argument expressions are dropped from
		/// builds without the DEBUG symbol. The arguments are never read, but they can be seen in
		/// the caller's frame when the break hits.
		/// </summary>
		[Conditional("DEBUG")]
		public static void DebugBreakForExamination(object obj0,
													object obj1        = null,
													params object[] anyObjects) {
			if(Debugger.IsAttached)
				Debugger.Break();
		}

		/// <summary>
		/// This needs to be called from outside of the finalizer.
		/// Actually forces a gc; use judiciously.
		/// </summary>
		public static Thread FindFinalizerThread() {
			//A decoy, nothing more-- only to be picked up by the finalizer thread.
			if(FinalizerDecoy._finalizerThread == null) {
				// The new object is never referenced, so the collection makes it eligible for
				// finalization. Waiting for pending finalizers guarantees its finalizer has
				// already stored the thread by the time the method returns.
				new FinalizerDecoy();
				GC.Collect();
				GC.WaitForPendingFinalizers();
			}
			return FinalizerDecoy._finalizerThread;
		}

		/// <summary>
		/// The finalizer runs on the runtime's finalizer thread and records it in a static field.
		/// Later calls then return the cached thread without forcing another collection.
		/// </summary>
		private class FinalizerDecoy {
			public static Thread _finalizerThread;
			~FinalizerDecoy() {
				_finalizerThread = System.Threading.Thread.CurrentThread;
			}
		}

		/// <summary>
		/// Index k names the unit after k divisions. Seven entries are enough: even ulong.MaxValue
		/// (about 1.8e19) divides at most six times by 1000 or 1024 before it is no longer above
		/// the divisor.
		/// </summary>
		static readonly string[] s_strByteCountUnitNames = {
			"bytes",
			"KB",
			"MB",
			"GB",
			"TB",
			"PB",
			"EB",
		};

		public static void FormatByteSize(ulong ulByteCount,
										  out decimal units,
										  out string strUnitName,
										  uint uiDivisor = 1024) {
			System.Diagnostics.Debug.Assert(uiDivisor == 1 << 10||
											uiDivisor == 1000       ,
											"A byte count can be formatted either by powers of two "+
											"or exact powers of ten. Since a byte count is represented "+
											"by an integer quantity of bits, there is no loss of "+
											"information from representing in non-power of two format.");
			// A count of exactly 1 gets the singular unit name. Zero falls through and reads as "0
			// bytes".
			if(ulByteCount == 1) {
				units = new decimal(1);
				strUnitName = "byte"; 
				return;
			}
			decimal dDivisor = uiDivisor;
			units = (decimal)ulByteCount;
			int iUnitPowersConsumed = 0;
			// Division continues only while the value is strictly greater than the divisor. So
			// 1536 with 1024 becomes 1.5 KB, but 1024 stays "1024 bytes". A divisor of 0 or 1
			// skips the loop and leaves raw bytes.
			while(uiDivisor > 1 && units > uiDivisor) {
				units /= dDivisor;
				++iUnitPowersConsumed;
			}
			strUnitName = s_strByteCountUnitNames[iUnitPowersConsumed];
		}

		/// <summary>
		/// In a property's set accessor or invoked from a set accessor, calling this function
		/// will return the record value that should become the PropertyName argument of a
		/// corresponding `PropertyChanged` event invocation.
		/// </summary>
		[SuppressMessage("Microsoft.Reliability", "CA2001:AvoidCallingProblematicMethods", 
						 Justification = "This is intended usage-- calling the only method that can capture the name of its caller.")]
		public static String GetCallerPropertyName() {
			//If our immediate caller is a set accessor, then return its name; otherwise
			//return the name of the nearest set accessor found on the stack.
			MethodBase accessor;
			// Skipping two frames looks past this method and its direct caller at the frame above
			// them.
			StackFrame callerFrame = new StackFrame(2, false);
			accessor = callerFrame.GetMethod();
			// Property accessors carry the SpecialName flag. A "set_" prefix marks a setter, and
			// Substring(4) turns "set_Title" into "Title".
			if((accessor.Attributes & MethodAttributes.SpecialName) != 0) {
				String strAccessorName = accessor.Name;
				if(strAccessorName.StartsWith("set_"))
					return strAccessorName.Substring(4);
			}
			// As a fallback, the whole stack is scanned from the innermost frame outward, and the
			// first setter found wins.
			foreach(StackFrame frame in new StackTrace().GetFrames()) {
				accessor = frame.GetMethod();
				if((accessor.Attributes & MethodAttributes.SpecialName) != 0) {
					String strAccessorName = accessor.Name;
					if(strAccessorName.StartsWith("set_")) {
						return strAccessorName.Substring(4);
					}
				}
			}
			throw new InvalidOperationException("GetCallerPropertyName() was not called in the stack frame of a property's set-accessor.");
		}

		public static DataSet ImportExcelAsDataSet(string strFileName, bool bHasHeaders = true) {
			String strHeaderSectionValue = bHasHeaders? "Yes": "No";  
			   
			OleDbConnectionStringBuilder connStrBuilder = new OleDbConnectionStringBuilder() {
				DataSource = strFileName
			};		
			// Only ".xlsx", compared without case, uses the ACE provider; every other extension
			// goes to the Jet provider. HDR=Yes makes the first row supply column names instead of
			// data.
			if(Path.GetExtension(strFileName).ToLower() == ".xlsx") {
				connStrBuilder.Provider = "Microsoft.ACE.OLEDB.12.0";
				connStrBuilder["Extended Properties"] = "Excel 12.0;HDR={0};IMEX=1".FormatWith(strHeaderSectionValue);
			} else {
				connStrBuilder.Provider = "Microsoft.Jet.OLEDB.4.0";
				connStrBuilder["Extended Properties"] = "Excel 8.0;HDR={0};IMEX=1".FormatWith(strHeaderSectionValue);
			}
		   
			DataSet ds = new DataSet();
			using(OleDbConnection conn = new OleDbConnection(connStrBuilder.ConnectionString)) {
				conn.Open();
				// Restricting the schema query to type "TABLE" returns one row per sheet or named
				// range. Its TABLE_NAME is used both as the DataTable name and in the query.
				DataTable dtSheets = conn.GetOleDbSchemaTable( System.Data.OleDb.OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" } );
				foreach(DataRow sheet in dtSheets.Rows) {
					string strTableName = sheet["TABLE_NAME"].ToString();
					DataTable dt = new DataTable(strTableName);
					// Each table is added to the set before it is filled, so the set's table order
					// follows the schema rows.
					ds.Tables.Add(dt);
					//The SELECT statement encloses sheet name in []s.
					//e.g. SELECT * FROM [SHEET1$].
					var commandable = new OleDbCommand("SELECT * FROM [{0}]".FormatWith(strTableName), conn) { CommandType = CommandType.Text };
					OleDbDataAdapter adapter = new OleDbDataAdapter(commandable);
					adapter.Fill(dt);
				}
			}
			return ds;
		}

		/// <summary>
		/// Joins with a backslash separator; the components array is handed on as the enumerable.
		/// </summary>
		public static string PathJoin(bool bIncludeTrailingBackslash, 
									  params string[] components)
		{
			return PathJoin(components, @"\", bIncludeTrailingBackslash);
		}

		/// <summary>
		/// Each component is passed through TrimToNull, and the method throws when that returns
		/// null. At most one separator is dropped from each end of a component before the single
		/// separator between parts is added. For example, "C:\", "\dir\", "file" becomes
		/// "C:\dir\file".
		/// </summary>
		public static string PathJoin(this IEnumerable<string> components, 
									  string strSeparator,
									  bool bIncludeTrailingSeparator) {
			StringBuilder sb = new StringBuilder();
			bool bFirst = true;
			foreach(string str in components) {
				string strTrimmedComponent = str.TrimToNull();
				if(strTrimmedComponent == null) {
					throw new ArgumentException("One of the component strings was null or empty.",
												"components");
				}
				if(!bFirst)
					sb.Append(strSeparator);
				int iCopyFrom = 0;
				int iCopyThrough = strTrimmedComponent.Length - 1;
				// A leading separator is kept on the first component, so a rooted start such as
				// "\share" survives.
				if(!bFirst) {
					if(strTrimmedComponent.StartsWith(strSeparator))
						iCopyFrom += strSeparator.Length;
				}
				if(strTrimmedComponent.EndsWith(strSeparator)) {
					iCopyThrough -= strSeparator.Length;
				}
				sb.Append(strTrimmedComponent.SubstringToIndex(iCopyFrom, iCopyThrough));
				bFirst = false;
			}
			if(bIncludeTrailingSeparator)
				sb.Append(strSeparator);
			return sb.ToString();
		}

		/// <summary>
		/// Used by SerializeFromBytes so that serialized types still bind when the assembly version
		/// recorded in the stream differs from the loaded one.
		/// </summary>
		private class VersionlessSerializationBinder : SerializationBinder {
			public override Type BindToType(string assemblyName, string typeName) {
				Type typeResult = null;
				try {
					// The exact, fully versioned name is tried first, and any exception is ignored
					// so the fallback below can run.
					typeResult = Type.GetType("{0}, {1}".FormatWith(typeName, assemblyName));
				} catch { }//swallow exception
				finally {
					if(typeResult == null) {
						int indexOfVerNum = assemblyName.IndexOf(',');
						if (indexOfVerNum != -1)
						{
							// The prefix runs through the first comma, for example "Foo," from
							// "Foo, Version=...". Keeping the comma stops "Foo" from matching an
							// assembly such as "FooBar".
							string strBareAssemblyName = assemblyName.Left(indexOfVerNum + 1);
							// The resolve hook is active only while the type lookup runs, so
							// assembly references nested in generic type arguments resolve to
							// already loaded assemblies. It is always removed in the finally
							// block.
							AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
							try {
								var loadedAssemblies = AppDomain.CurrentDomain.GetAssemblies();
								Assembly loadedAssembly = loadedAssemblies.FirstOrDefault(a => a.FullName.StartsWith(strBareAssemblyName));
								if(loadedAssembly != null) {
									if(typeName.Contains("Version")) {
										string[] splitTypes = typeName.Split(',');
										var strBuilder = new StringBuilder();
										// Comma-separated pieces that mention "Version" are
										// dropped, which strips the version parts from
										// assembly-qualified generic arguments. The trailing comma
										// is trimmed afterwards.
										splitTypes.ForEach(x => 
										{
											if(!x.Contains("Version"))
												strBuilder.Append(x + ",");
										});

										typeName = strBuilder.ToString().TrimEnd(',');
									}

									// With throwOnError set, a missing type throws; the exception
									// is traced, and null is returned.
									typeResult = loadedAssembly.GetType(typeName, true);
								}
							}
							catch (Exception exc)
							{
								Trace.WriteLine("Error trying to bind to type: " + typeName + " Exception: " + exc.Message);
							}
							finally {
								AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;
							}
						}
					}
				}
				return typeResult;
			}

			/// <summary>
			/// Answers a failed load with any loaded assembly whose full name shares the bare name,
			/// whatever its version. It returns null when none matches.
			/// </summary>
			private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
			{
				var indexOfVerNum = args.Name.IndexOf(',');
				if(indexOfVerNum != -1)
				{
					string strBareAssemblyName = args.Name.Left(indexOfVerNum + 1);
					var loadedAssembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.FullName.StartsWith(strBareAssemblyName));
					if (loadedAssembly != null)
					{
						return loadedAssembly;
					}
				}
				return null;
			}
		}

		public static object ReadXmlFromBytes(byte[] buffer, 
											  Type type,
											  IEnumerable<Type> knownTypes = null,
											  Encoding encoding = null){									  
			// The bytes are decoded with the given encoding (UTF-8 by default) before the XML
			// reader sees them, so this encoding decides how the text is read.
			string strRawXml = (encoding ?? UTF8Encoding.UTF8).GetString(buffer);
			using(var sr = new StringReader(strRawXml))
			using(var xr = XmlReader.Create(sr))
			{
				var dcs = new DataContractSerializer(type, 
													 knownTypes ??
													 Enumerable.Empty<Type>());
				// Known types are passed on so that derived types in the graph can be read; null
				// means none.
				return dcs.ReadObject(xr);
			}
		}

		public static void ReadXmlFromBytes<T>(byte[] buffer, 
											   out T objGraphRoot, 
											   IEnumerable<Type> knownTypes = null,
											   Encoding encoding = null) {
			objGraphRoot = (T)ReadXmlFromBytes(buffer, typeof(T), knownTypes, encoding);
		}

		public static object ReadXml(string strRawXml, 
									 Type type,
									 IEnumerable<Type> knownTypes = null,
								     Encoding encoding = null) {
			// The string is encoded and then decoded again with the same encoding, so every reader
			// shares the byte-based path.
			var strName = (encoding ?? UTF8Encoding.UTF8).GetBytes(strRawXml);
			return ReadXmlFromBytes(strName, type, knownTypes, encoding);
		}

		public static void ReadXmlFile<T>(string strPath, 
										  out T objGraphRoot,
										  IEnumerable<Type> knownTypes = null,
										  Encoding encoding = null) {
			string strAbsPath = Path.GetFullPath(strPath);
			string strRawXml = File.ReadAllText(strAbsPath, encoding ?? UTF8Encoding.UTF8);
			objGraphRoot = (T)ReadXml(strRawXml, typeof(T), knownTypes ?? Enumerable.Empty<Type>(), encoding);
		}

		/// <summary>
		/// A null buffer yields null instead of throwing.
		/// </summary>
		public static object SerializeFromBytes(byte[] buffer) {
			if(buffer == null)
				return null;
			using(var ms = new MemoryStream()) {
				var binfmt = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter(){
					AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple,
					Binder = new VersionlessSerializationBinder()
				};
				ms.Write(buffer, 0, buffer.Length);
				// Writing leaves the stream position at the end, so it must be rewound before
				// deserializing reads from the start.
				ms.Seek(0, SeekOrigin.Begin);
				return binfmt.Deserialize(ms);
			}
		}

		public static void SerializeFromBytes<T>(byte[] buffer, out T value)where T:new()
		{
			object o = GeneralUtilities.SerializeFromBytes(buffer);
			if(o != null && typeof(T).IsAssignableFrom(o.GetType())) {
				value = (T)o;
			} else {
				// Null or mismatched results fall back to a default. Value types get default(T),
				// such as 0 for int. Reference types, whose default is null, get a fresh new T(),
				// such as an empty list.
				value = default(T) != null? default(T): new T();
			}
		}

		public static void SerializeFromFile<T>(string strFilePath, out T value) where T:new() {
			if(File.Exists(strFilePath)) {
				byte[] buf = File.ReadAllBytes(strFilePath);
				SerializeFromBytes<T>(buf, out value);
			} else {
				// A missing file gets the same fallback value as unreadable data.
				value = default(T) != null? default(T): new T();
			}
		}

		public static void Swap<T>(ref T lhs, ref T rhs) {
			T intermediate = lhs;
			lhs = rhs;
			rhs = intermediate;
		}

		public static TimeSpan TimeUnitsToTimeSpan(double units, TimeUnit timeUnit) {
			return TimeUnitUtilities.TimeUnitsToTimeSpan(units, timeUnit);
		}

		/// <summary>
		/// Synchronize is needed to wait on the mutex and Modify to release it. The same rights are
		/// used both to open and to grant access.
		/// </summary>
		static readonly MutexRights s_essentialMutexRights = 
			MutexRights.Modify          |
			MutexRights.TakeOwnership   |
			MutexRights.Synchronize;

		/// <returns> Whether the mutex has been acquired after the call. </returns>
		public static bool TryAcquireNamedMutex(string strMutexName, out Mutex mutex) {
			mutex = null;
			bool bResult = false;
			try {
				// A timeout of 0 makes the wait a non-blocking poll.
				mutex = Mutex.OpenExisting(strMutexName, s_essentialMutexRights);
				bResult = mutex.WaitOneTrapAbandonment(0);
			} catch(WaitHandleCannotBeOpenedException) {
				//The mutex doesn't exist yet: create it, acquiring it at construction time.
				MutexSecurity security = new MutexSecurity();
				// Granting these rights to the world SID lets processes under other accounts open
				// the mutex later.
				security.AddAccessRule(new MutexAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), s_essentialMutexRights, AccessControlType.Allow));
				try {
					bool bCreated;
				   	mutex = new Mutex(true,
									  strMutexName,
									  out bCreated,
									  security);
					// If another process created the mutex between the failed open and this call,
					// bCreated is false and initial ownership was not granted, so a poll is tried.
					bResult = bCreated || mutex.WaitOneTrapAbandonment(0);
				} catch(UnauthorizedAccessException) {
					//Not going to acquire this one.
				}
			} catch(UnauthorizedAccessException) {
			}
			// On failure the handle is closed, so callers get a non-null mutex only when they own
			// it.
			if(!bResult && mutex != null) {
				mutex.Close();
				mutex = null;
			}
			return bResult;
		}

		/// <summary>
		/// Holding the mutexes here keeps their handles open, so ownership lasts for the whole
		/// process. The lock guards the list against concurrent callers.
		/// </summary>
		static List<Mutex> s_permanentMutexes = new List<Mutex>();

		public static bool TryAcquirePermanentNamedMutex(string strMutexName) {
			bool bResult = TryAcquireNamedMutex(strMutexName, out Mutex mutex);
			if(bResult) {
				lock(s_permanentMutexes)
					s_permanentMutexes.Add(mutex);
			}
			return bResult;
		}

		//WaitOne throws when the mutex has been abandoned
		//(i.e. the holding process exited w/o releasing it); that still means we own it.
		public static bool WaitOneTrapAbandonment(this Mutex mutex, int millisecondsTimeout) {
			bool bResult = false;
			try {
				// Returns false when the timeout passes without ownership.
				bResult = mutex.WaitOne(millisecondsTimeout);
			} catch(AbandonedMutexException) {
				bResult = true;
			}
			return bResult;
		}

		public static string WriteXml(object objGraphRoot) {
			var builder = new StringBuilder();
			using(var xw = XmlWriter.Create(builder)) {
				// The serializer is built for the runtime type of the object, so a null root
				// throws.
				var dcs = new DataContractSerializer(objGraphRoot.GetType());
				dcs.WriteObject(xw, objGraphRoot);
				// Flushing pushes the writer's buffered output into the builder before it is read.
				xw.Flush();
				return builder.ToString();
			}
		}

		public static byte[] WriteXmlToBytes(object objGraphRoot, System.Text.Encoding encoding = null) {
			string strTextForm = WriteXml(objGraphRoot);
			return (encoding ?? UTF8Encoding.UTF8).GetBytes(strTextForm);
		}

		public static string WriteXmlFile(object objGraphRoot, string strPath = null) {
			// A null or whitespace path gets a new empty temp file from GetTempFileName. The
			// returned path tells the caller where the XML went.
			string strGeneratedPath = strPath.IsNullOrWhiteSpace()? Path.GetTempFileName(): Path.GetFullPath(strPath);
			var fsi = new FileInfo(strGeneratedPath);
			if(!fsi.Directory.Exists)
				fsi.Directory.Create();
			string strRawXml = WriteXml(objGraphRoot);
			// Any existing file is overwritten.
			File.WriteAllText(strGeneratedPath, strRawXml);
			return strGeneratedPath;
		}

		public static void SerializeToFile(string strFilePath, object obj) {
			// A null object makes SerializeToBytes return null, which WriteAllBytes rejects with
			// an exception.
			byte[] buf = SerializeToBytes(obj);
			File.WriteAllBytes(strFilePath, buf);
		}

		public static byte[] SerializeToBytes(object obj) {
			if(obj == null)
				return null;
			using(var ms = new MemoryStream()) {
				var binfmt = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter(){
						AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple };
				binfmt.Serialize(ms, obj);
				// ToArray copies the whole stream whatever its current position.
				return ms.ToArray();
			}
		}
	}
}
