/*
 * Tests one find clause against a desktop element. The clause's Name picks a property read through
 * PropertyRegistrar, and CompareType decides how that value is tested against the clause's Value.
 * Elements of other types never match and extract as empty strings. A property that can't be read
 * counts as missing, except that UnsupportedPropertyException propagates.
 */
using System;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;

namespace ArtOfTest.WebAii.DesktopAutomation.FindExpressions
{
	[Serializable()]
	[DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/2.0.0")]
	public class DesktopFindClause : Common.FindClause
	{
		public override string ExtractValue(string propertyName, Common.ITargetElement element)
		{
			var target = element as DesktopElement;
			if (target is null)
			{
				return string.Empty;
			}

			try
			{
				// A null property value and any read failure both come back as an empty string, so
				// callers can't tell them apart.
				return PropertyRegistrar.GetPropertyValue(propertyName, target) ?? string.Empty;
			}
			catch
			{
				return string.Empty;
			}
		}

		public override bool Match(Common.ITargetElement element)
		{
			return Match(element, null);
		}

		public override bool Match(Common.ITargetElement element, Common.ITargetElement startElement)
		{
			if (string.IsNullOrEmpty(Name))
			{
				return false;
			}

			var target = element as DesktopElement;
			if (target is null)
			{
				return false;
			}

			var exists = true;
			string value = null;
			try
			{
				value = PropertyRegistrar.GetPropertyValue(Name, target) ?? string.Empty;
			}
			catch (UnsupportedPropertyException)
			{
				// Rethrown so an unsupported property name reaches the caller instead of being
				// treated as a missing property.
				throw;
			}
			catch
			{
				exists = false;
			}

			switch (CompareType)
			{
				case Common.FindCompareType.Exists:
					return exists;
				case Common.FindCompareType.Missing:
					return !exists;
				case Common.FindCompareType.Contains:
					return exists && value.Contains(Value);
				case Common.FindCompareType.EndsWith:
					return exists && value.EndsWith(Value);
				case Common.FindCompareType.Exact:
					return exists && value.Equals(Value);
				case Common.FindCompareType.NotContain:
					return exists && !value.Contains(Value);
				case Common.FindCompareType.RegEx:
					// Value is used as a .NET regular expression, matched anywhere in the property
					// value.
					return exists && Regex.IsMatch(value, Value);
				case Common.FindCompareType.StartsWith:
					return exists && value.StartsWith(Value);
				default:
					return false;
			}
		}

		public override void OnParsed()
		{

		}

		public DesktopFindClause() { }

		public DesktopFindClause(string clause) : base(clause){}

	}
}
