/*
 * Pairs a resource with a checked flag for a resource list. A change notification is raised only
 * when a value actually changes, so bound views update. Owner can be set only from within this
 * assembly.
 */
using System.ComponentModel;

namespace Telerik.Windows.Controls.ScheduleView
{
	public class ResourceItem : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		private IResource resource;
		private bool isChecked;

		public IResource Resource
		{
			get
			{
				return this.resource;
			}
			set
			{
				// The interface-typed != compares references, so an equal but distinct resource
				// still counts as a change and raises a notification.
				if (this.resource != value)
				{
					this.resource = value;
					this.OnPropertyChanged("Resource");
				}
			}
		}

		public bool IsChecked
		{
			get
			{
				return this.isChecked;
			}
			set
			{
				if (this.isChecked != value)
				{
					this.isChecked = value;
					this.OnPropertyChanged("IsChecked");
				}
			}
		}

		public ResourceItemCollection Owner { get; internal set; }

		protected virtual void OnPropertyChanged(string name)
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(name));
			}
		}
	}
}
