using ArtOfTest.Common.Design.ProjectModel;
using System.ComponentModel;
using ArtOfTest.Common.BackCompat;

namespace ArtOfTest.Common.Design.BackwardsCompatibility
{
	/// <summary>
	/// An IFindParamElement is a design time element that represents an ObjectModel FindParam element
	/// </summary>
	public interface IFindParamElement : INodeData, INotifyPropertyChanged
	{
		/// <summary>
		/// Changes to FindParam are expected to be signalled through INotifyPropertyChanged.
		/// </summary>
		IFindParam FindParam { get; set; }
	}
}
