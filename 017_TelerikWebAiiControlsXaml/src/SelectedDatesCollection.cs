/*
 * Carries a calendar's selected dates for automation as a data contract named
 * CalendarSelectedDatesCollection, and exposes them as an IList<DateTime> backed by a private
 * list. FromRealObject fills the list from the real control's collection, and GetRealType names
 * IList<DateTime> as the counterpart type. ToRealObject refuses conversion back by throwing
 * NotSupportedException. The list members forward directly to the backing store.
 * DatePickerElementNames holds three constant element names for date picker parts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Silverlight;
using System.Runtime.Serialization;
using System.Collections;

namespace Telerik.WebAii.Controls.Xaml
{
    [DataContract(Name = "CalendarSelectedDatesCollection")]
    public class SelectedDatesCollection : AutomationObject<SelectedDatesCollection>, IList<DateTime>
    {
        #region Public
        public SelectedDatesCollection() { }
        /// <summary>
        /// Serialized member; its private setter lets deserialization replace the whole backing
        /// list.
        /// </summary>
        [DataMember]
        public IList<DateTime> Collection
        {
            get { return this.store; }
            private set { this.store = value; }
        }
        #endregion

        #region Private
        /// <summary>
        /// Starts empty, so Count is zero until FromRealObject or deserialization fills it.
        /// </summary>
        IList<DateTime> store = new List<DateTime>();
        #endregion

        #region Public
        public int Count
        {
            get { return this.store.Count; }
        }

        public bool IsReadOnly
        {
            get { return true; }
        }

        public DateTime this[int index]
        {
            get
            {
                return this.store[index];
            }
            set
            {
                this.store[index] = value;
            }
        }

        /// <summary>
        /// Clears the store first, then copies only the items that are DateTime values and skips
        /// any others. For a source holding a date, a string and another date, the store ends with
        /// the two dates in their original order.
        /// </summary>
        public override void FromRealObject(object o)
        {
            this.store.Clear();
            IList list = o as IList;
            foreach (object item in list)
            {
                if (item is DateTime)
                {
                    this.store.Add((DateTime)item);
                }
            }
        }

        public override object ToRealObject()
        {
            throw new NotSupportedException("Read-only");
        }

        public override string GetRealType()
        {
            return typeof(IList<DateTime>).AssemblyQualifiedName;
        }

        public int IndexOf(DateTime item)
        {
            return this.store.IndexOf(item);
        }

        public void Insert(int index, DateTime item)
        {
            this.store.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            this.store.RemoveAt(index);
        }

        public void Add(DateTime item)
        {
            this.store.Add(item);
        }

        public void Clear()
        {
            this.store.Clear();
        }

        public bool Contains(DateTime item)
        {
            return this.store.Contains(item);
        }

        public void CopyTo(DateTime[] array, int arrayIndex)
        {
            this.store.CopyTo(array, arrayIndex);
        }

        public bool Remove(DateTime item)
        {
            return this.store.Remove(item);
        }
        
        public IEnumerator<DateTime> GetEnumerator()
        {
            return this.store.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.store.GetEnumerator();
        }
        #endregion
    }

    public static class DatePickerElementNames
    {
        public const string PopupName = "PART_Popup";
        public const string InputBoxName = "InputBox";
        public const string ToggleButtonName = "ToggleButtonElement";
    }
}
