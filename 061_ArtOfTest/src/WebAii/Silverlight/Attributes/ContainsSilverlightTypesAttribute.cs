#region Using Directives

using System;

#endregion Using Directives

namespace ArtOfTest.WebAii.Silverlight.Attributes
{
	/// <summary>
	/// An attribute to mark an assembly the contains types implementing Silverlight interfaces.
	/// </summary>

	[AttributeUsage(AttributeTargets.Assembly)]
	public class ContainsSilverlightTypesAttribute : Attribute
	{
		#region Constructor
		/// <summary>
		/// Marks an assembly that contains Silverlight objects.
		/// </summary>
		public ContainsSilverlightTypesAttribute()
		{
		}
		#endregion
	}
}
