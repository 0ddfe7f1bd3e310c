/*
 * Timed check record for one product, version and reference type, serialized as XML attributes;
 * two checks are equal when all three strings match, whatever their check times.
 */
using System;
using Telerik.TimeoutChecks.Models;
using System.Xml.Serialization;

namespace Telerik.JustMock.VS.Tracking
{
	public class PerProductCheck : Check, IEquatable<PerProductCheck>
	{
		/// <summary>
		/// Parameterless constructor lets XmlSerializer create instances.
		/// </summary>
		public PerProductCheck()
		{

		}

		public PerProductCheck(string product, string version, string referenceType, DateTime checkTime)
			: base (checkTime)
		{
			this.Product = product;
			this.Version = version;
			this.RefType = referenceType;
		}

		[XmlAttribute]
		public string Product { get; set; }

		[XmlAttribute]
		public string Version { get; set; }

		[XmlAttribute]
		public string RefType { get; set; }

		#region IEquatable<PerProductCheck> Members

		public bool Equals(PerProductCheck other)
		{
			return this.Product == other.Product && this.Version == other.Version && this.RefType == other.RefType;
		}

		#endregion
	}
}
