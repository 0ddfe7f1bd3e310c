using System.Windows.Controls;

namespace Telerik.TestStudio.Interfaces.TeamPulse
{
	/// <summary>
	/// Represents the mechanism that provides a UI control for the linking of tests to acceptance criteria.
	/// </summary>
	public interface ITeamPulseLinkContainer
	{
		/// <summary>
		/// Gets the view.
		/// </summary>
		/// <value>
		/// The view.
		/// </value>
		Control View { get; }

		/// <summary>
		/// Initializes the connection manager.
		/// </summary>
		void Initialize();

		/// <summary>
		/// Sets the project element and updates.
		/// </summary>
		/// <param name="elements">The element.</param>
		void SetProjectElements(params object[] elements);

		/// <summary>
		/// Resets this instance to default.
		/// </summary>
		void Reset();
	}
}
