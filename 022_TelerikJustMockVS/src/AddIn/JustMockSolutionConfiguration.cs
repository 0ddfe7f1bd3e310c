using System;
using System.IO;
using System.Xml.Serialization;

namespace Telerik.JustMock.AddIn
{
	/// <summary>
	/// The settings kept per solution in the solution user options (.suo), under SettingsKey.
	/// </summary>
	[XmlRoot("JustMockSolutionConfiguration")]
	public class JustMockSolutionConfiguration
	{
		public const string SettingsKey = "JustMockSolutionConfiguration";

		/// <summary>
		/// Set when the user chose not to be asked again to update the references of this solution.
		/// </summary>
		public bool DontShowUpdateReferencesAgain { get; set; }

		public void Save(Stream stream)
		{
			new XmlSerializer(typeof(JustMockSolutionConfiguration)).Serialize(stream, this);
		}

		/// <summary>
		/// An empty or unreadable stream gives the default configuration.
		/// </summary>
		public static JustMockSolutionConfiguration Load(Stream stream)
		{
			try
			{
				if (stream.Length > 0)
				{
					return (JustMockSolutionConfiguration)new XmlSerializer(typeof(JustMockSolutionConfiguration)).Deserialize(stream);
				}
			}
			catch (InvalidOperationException)
			{
			}

			return new JustMockSolutionConfiguration();
		}
	}
}
