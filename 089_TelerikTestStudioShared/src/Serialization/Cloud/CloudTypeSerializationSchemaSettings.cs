/*
 * Supplies cloud serialization schema settings: a map that sends the member name "Data" to the
 * token "__value", and a delegate producing JSON serializer settings, returned untyped as a
 * Delegate.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Telerik.TestStudio.Interfaces.Storage;
using Telerik.TestStudio.Interfaces.Serialization;

namespace Telerik.TestStudio.Shared.Serialization.Cloud
{
	public class CloudTypeSerializationSchemaSettings : ISerializationSchemaSettings
	{
		private readonly JsonSerializerSettingsDelegate _getSerializerSettings;
		private static readonly Dictionary<string, string> _memberInjectionTokens;

		static CloudTypeSerializationSchemaSettings()
		{
			// The map is static and built once, so every instance returns the same dictionary and
			// a change to it reaches all of them.
			_memberInjectionTokens = new Dictionary<string, string>(1);
			_memberInjectionTokens["Data"] = "__value";
		}

		public CloudTypeSerializationSchemaSettings(JsonSerializerSettingsDelegate getSerializerSettings)
		{
			_getSerializerSettings = getSerializerSettings;
		}

		public Dictionary<string, string> MemberInjectionTokens
		{
			get
			{
				return _memberInjectionTokens;
			}
		}

		public Delegate SerializerSettings
		{
			get
			{
				return _getSerializerSettings;
			}
		}
	}
}
