using System;
using System.Runtime.Serialization;

namespace Telerik.WebAii.Controls.Xaml
{
	/// <summary>
	/// Specifies the type of the RadScheduler's presenter.
	/// </summary>
	[Serializable]
	[DataContract(Name = "RadSchedulerViewType", IsReference=false)]
	public enum SchedulerViewType : int
	{
		/// <summary>
		/// The day view of the RadScheduler.
		/// </summary>
		[EnumMember()]
		Day = 0,

		/// <summary>
		/// The week view of the RadScheduler.
		/// </summary>
		[EnumMember()]
		Week = 1,

		/// <summary>
		/// The month view of the RadScheduler.
		/// </summary>
		[EnumMember()]
		Month = 2,

		/// <summary>
		/// The timeline view of the RadScheduler.
		/// </summary>
		[EnumMember()]
		Timeline = 3
	}
}
