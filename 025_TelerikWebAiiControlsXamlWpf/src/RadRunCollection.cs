/*
 * Serializable list of RadRun snapshots for automation, implementing IList<RadRun> by forwarding
 * every member to the public Store list. FromRealObject fills it from a live collection, replacing
 * any previous contents, and each run copies its data from one element.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;
using System.Linq;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
	/// <summary>
	/// Represents a Telerik RadRunCollection.
	/// </summary>
	[DataContract]
	public class RadRunCollection : AutomationObject<RadRunCollection>, IList<RadRun>
	{
		/// <summary>
		/// Store is both the serialized state and the backing list for every collection member, so
		/// changing it directly changes what the collection reports.
		/// </summary>
		[DataMember]
		public List<RadRun> Store = new List<RadRun>();

		#region IList<RadRun> Members

		public int IndexOf(RadRun item)
		{
			return this.Store.IndexOf(item);
		}

		public void Insert(int index, RadRun item)
		{
			this.Store.Insert(index, item);
		}

		public void RemoveAt(int index)
		{
			this.Store.RemoveAt(index);
		}

		public RadRun this[int index]
		{
			get
			{
				return this.Store[index];
			}
			set
			{
				this.Store[index] = value;
			}
		}

		#endregion

		#region ICollection<RadRun> Members

		public void Add(RadRun item)
		{
			this.Store.Add(item);
		}

		public void Clear()
		{
			this.Store.Clear();
		}

		public bool Contains(RadRun item)
		{
			return this.Store.Contains(item);
		}

		public void CopyTo(RadRun[] array, int arrayIndex)
		{
			this.Store.CopyTo(array, arrayIndex);
		}

		public int Count
		{
			get
			{
                return this.Store.Count;
			}
		}

		public bool IsReadOnly
		{
			get
            {
                return false;
            }
		}

		public bool Remove(RadRun item)
		{
			return this.Store.Remove(item);
		}

		#endregion

		#region IEnumerable<RadRun> Members

		/// <summary>
		/// Both enumerators come from Store, so changing the collection while enumerating it fails
		/// the same way List&lt;T&gt; does.
		/// </summary>
		IEnumerator<RadRun> IEnumerable<RadRun>.GetEnumerator()
		{
			return this.Store.GetEnumerator();
		}

		#endregion


		#region IEnumerable Members

		public System.Collections.IEnumerator GetEnumerator()
		{
			return this.Store.GetEnumerator();
		}

		#endregion

		#region AutomationObject Required
		public override void FromRealObject(object realObject)
		{
			// Clearing first means that calling this twice leaves only the second source's runs,
			// not both. The source is read as a non-generic IList, and its elements are converted
			// in order.
			this.Store.Clear();
			var realObjects = realObject as System.Collections.IList;

			foreach (var realRun in realObjects)
			{
				var run = new RadRun(realRun);
				this.Store.Add(run);
			}
		}

		public override string GetRealType()
		{
            return typeof(IList<RadRun>).AssemblyQualifiedName;
		}
		#endregion
	}
}
