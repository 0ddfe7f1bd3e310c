/*
 * Enumerates HTTP request methods, including WebDAV ones, each pinned to an explicit number so
 * serialized values stay stable.
 */
using System ;

namespace Telerik.TestingFramework.Net
{	
	[Serializable]
	public enum HttpMethod
	{
		/// <summary>
		/// None is zero, the default value of any uninitialized HttpMethod.
		/// </summary>
		None = 0,
		OPTIONS = 1,
		GET = 2,
		HEAD = 3,
		POST = 4,
		PUT = 5,
		DELETE = 6,
		TRACE = 7,
		CONNECT = 8,
		PROPFIND = 9,
		PROPPATCH = 10,
		MKCOL = 11,
		COPY = 12,
		MOVE = 13,
		LOCK = 14,
		UNLOCK = 15,
		VERSION_CONTROL = 16,
		REPORT = 17,
		CHECKOUT = 18,
		CHECKIN = 19,
		UNCHECKOUT = 20,
		MKWORKSPACE = 21,
		UPDATE = 22,
		LABEL = 23,
		MERGE = 24,
		BASELINE_CONTROL = 25,
		MKACTIVITY = 26,
		ORDERPATCH = 27,
		ACL = 28
	}
}
