using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Telerik.TestStudio.Interfaces.Storage;
using Telerik.TestStudio.Shared.Communication.Enums;

namespace ArtOfTest.WebAii.Design.ResultsServer
{
    /// <summary>
    /// Represents a report's definition.
    /// </summary>
#pragma warning disable CS0618 // Type or member is obsolete
    [DataContract]
    public class ReportDefinition : IDataTransport
#pragma warning restore CS0618 // Type or member is obsolete
	{
		/// <summary>
		/// Report id.
		/// </summary>
		[DataMember]
		public Guid Id { get; set; }

		/// <summary>
		/// Project id.
		/// </summary>
		[DataMember]
		public Guid ProjectId { get; set; }

		/// <summary>
		/// Report name.
		/// </summary>
		[DataMember]
		public string Name { get; set; }

		/// <summary>
		/// List of tests' ids to include into report.
		/// </summary>
		[DataMember]
		public List<Guid> TestListIds { get; set; }

		/// <summary>
		/// Determines whether report is using sliding period.
		/// </summary>
		[DataMember]
		public bool IsUsingSlidingPeriod { get; set; }

		/// <summary>
		/// A start date for a standard sliding perios mode.
		/// </summary>
		[DataMember]
		public DateTime StartDate { get; set; }

		/// <summary>
		/// Report end date.
		/// </summary>
		[DataMember]
		public DateTime EndDate { get; set; }

		/// <summary>
		/// A sliding period type unit.
		/// </summary>
		[DataMember]
		public SlidingPeriodUnitType SlidingPeriodUnit { get; set; }

		/// <summary>
		/// A sliding period length.
		/// </summary>
		[DataMember]
		public int SlidingPeriodLength { get; set; }
	}
}
