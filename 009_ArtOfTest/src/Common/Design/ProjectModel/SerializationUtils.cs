namespace ArtOfTest.Common.Design.ProjectModel
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Reflection;
	using static ArtOfTest.Common.TraceInfo;
	using ArtOfTest.WebAii.Design.ProjectModel;

	/// <summary>
	///     Utility methods for serialization/deserialization of project models
	/// </summary>
	internal static class SerializationUtils
	{
		/// <summary>
		///     Component name used during tracing and exception reporting in this class
		/// </summary>
		private const string ComponentName = "ProjectModel";
		/// <summary>
		/// Keys are names after the version update and any mapping, so one type reached through an
		/// old and a new version string shares one entry.
		/// </summary>
		private static Dictionary<string, Type> _typesCache = new Dictionary<string, Type>();

		/// <summary>
		///     Utility method for converting a qualifier type name to its corresponding type.
		/// </summary>
		/// <param name="typeName">Type name</param>
		/// <returns>
		///     Type that represents the typeName input
		/// </returns>
		public static Type TryGetType(string typeName)
		{
			Type result = null;

			// Type strings may carry outdated version information.
			// Update it to the latest before resolving the type.
			typeName = UpdateVersionIfNeeded(typeName);

			// Task logging events are used by major components in our technologies, but also allow
			// projects to provide some level of logging within tasks. We need this for identifying
			// dependency issues during load.
			Project.FireTaskLoggingEvent(
				string.Format(" Resolving type '{0}'",
				typeName));

			// Attempt to load the actual mapped type
			if (Loader.TypeMappings.ContainsKey(typeName))
			{
				// Mapping happens before the cache lookup, so the cache is keyed by the mapped
				// name.
				typeName = Loader.TypeMappings[typeName];
				Project.FireTaskLoggingEvent(
					string.Format(" Resolved to mapped type '{0}'",
					typeName));
			}

			try
			{
				// A failed lookup is never cached, so an unresolved name is searched again on
				// every call.
				if (!_typesCache.TryGetValue(typeName, out result))
				{
					Project.FireTaskLoggingEvent(" ...Type not found in cache, retrieving its System.Type");
					result = Type.GetType(typeName);
					if (result == null)
					{
						Project.FireTaskLoggingEvent(" ...System.Type is null, looking through LoadedAssemblies");
						foreach (Assembly a in Loader.LoadedAssemblies)
						{
							// Assembly.GetType takes no assembly part, so only the text before the
							// first comma is used; for "A.B, Asm, Version=..." it looks up "A.B".
							result = a.GetType(typeName.Split(new[] { ',' })[0]);
							if (result != null)
							{
								break;
							}
						}
					}

					// Only non-null results are cached, so a type in an assembly loaded later can
					// still be found on a retry.
					if (result != null && !_typesCache.Keys.Contains(typeName))
					{
						_typesCache.Add(typeName, result);
						Project.FireTaskLoggingEvent(" ...Adding to cache");
					}
				}
				else
				{
					Project.FireTaskLoggingEvent(" ...Found in cache");
				}
			}
			catch (Exception e)
			{
				Project.FireTaskLoggingEvent(e.Message);
				Project.FireTaskLoggingEvent(e.StackTrace);
				// Exceptions are reported rather than thrown, so callers see null or whatever
				// result held when the failure happened.
				Error.ReportException(e, ComponentName);
			}

			return result;
		}

		/// <summary>
		///     Replaces the outdated version 1.1.800.0 with 1.1.900.0 in a type name.
		/// </summary>
		/// <param name="version">Type path to be modified</param>
		/// <returns>updated version</returns>
		public static string UpdateVersionIfNeeded(string version)
		{
			// Plain substring replace, so any other version text passes through unchanged.
			return version.Replace(
				"Version=1.1.800.0",
				"Version=1.1.900.0");
		}

		/// <summary>
		///     Utility method for verifying if a type has the SerializableAttribute applied to it
		/// </summary>
		/// <param name="t">Type to evaluate</param>
		/// <returns>True if the type is marked serializable</returns>
		public static bool IsTypeMarkedSerializable(Type t)
		{
			// Value types count as serializable without checking attributes.
			if (t.IsValueType == true)
			{
				return true;
			}

			// Inherited attributes are included, and subclasses of SerializableAttribute also
			// match.
			if (t.GetCustomAttributes(true)
				.Where(attr => typeof(SerializableAttribute).IsAssignableFrom(attr.GetType()))
				.Count() == 0)
			{
				return false;
			}

			return true;
		}
	}
}
