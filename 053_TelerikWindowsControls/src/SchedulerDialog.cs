using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.Primitives;

namespace Telerik.Windows.Controls
{
	/// <summary>
    /// Represents the basic dialog used for managing appointments and recurrences.
	/// </summary>
	public class SchedulerDialog : Control
	{
		/// <summary>
        /// Represents the DependencyProperty that stores the value of the HeaderTemplateProperty.
		/// </summary>
		public static readonly DependencyProperty HeaderTemplateProperty =
			DependencyProperty.Register("HeaderTemplate", typeof(DataTemplate), typeof(SchedulerDialog), new FrameworkPropertyMetadata(null));

		/// <summary>
		/// Gets or sets an instance of <see cref="T:System.Windows.DataTemplate">DataTemplate</see> that represents the header template,
        /// which defines the visual appearance of the header.
		/// </summary>
		public DataTemplate HeaderTemplate
		{
			// SchedulerWindow binds its HeaderTemplate to Content.HeaderTemplate, so this template
			// becomes the header template of the hosting window.
			get { return (DataTemplate)this.GetValue(SchedulerDialog.HeaderTemplateProperty); }
			// Bindings and XAML set the dependency property directly, so logic added to this
			// wrapper would not always run.
			set { this.SetValue(SchedulerDialog.HeaderTemplateProperty, value); }
		}

		/// <summary>
		/// Identifies the <see cref="P:Telerik.Windows.Controls.SchedulerDialog.IconTemplate" /> dependency property.
		/// </summary>
		public static readonly DependencyProperty IconTemplateProperty =
			DependencyProperty.Register("IconTemplate", typeof(DataTemplate), typeof(SchedulerDialog), new FrameworkPropertyMetadata(null));

		/// <summary>
		/// Represents an instance of <see cref="T:System.Windows.DataTemplate" /> that defines the visual appearance and
		/// content of the <see cref="T:Telerik.Windows.Controls.RadWindow" />'s icon.
		/// </summary>
		public DataTemplate IconTemplate
		{
			// SchedulerWindow binds its IconTemplate to this property, so setting it changes the
			// hosting window's icon.
			get { return (DataTemplate)this.GetValue(SchedulerDialog.IconTemplateProperty); }
			set { this.SetValue(SchedulerDialog.IconTemplateProperty, value); }
		}
	}
}
