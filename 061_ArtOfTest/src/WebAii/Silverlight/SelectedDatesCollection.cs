/*
 * Peer holding the DateTime values of a set of selected dates. FromRealObject replaces the list
 * with the DateTime entries of any IList, and the Collection data member carries the list through
 * JSON. The IList members pass straight through to that list, and conversion back to a real object
 * is not supported.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Silverlight
{
    [DataContract]
    public class SelectedDatesCollection : AutomationObject<SelectedDatesCollection>, IList<DateTime>
    {
	    /// <summary>
	    /// Created with each instance; the Collection setter can replace it.
	    /// </summary>
	    List<DateTime> store = new List<DateTime>();
        
        #region Constructors
        public SelectedDatesCollection() {}
        #endregion
      
        #region Public Properties and Methods
        [DataMember]
        public List<DateTime> Collection 
        { 
            get { return store; } 
            set { store = value; }
        }           
        
        public override void FromRealObject(object obj)
        {
            // Clearing first makes each call a full refresh. A null or non-IList argument leaves
            // the store empty and then fails at the foreach, because the as-cast yields null.
            store.Clear();
            foreach(object o in (obj as IList))
            {
                // Non-DateTime entries are skipped, so {date1, "x", date2} gives two dates.
                if (o is DateTime)
                {
                    store.Add((DateTime)o);
                }
            }
        }

        public override object ToRealObject()
        {
            throw new NotSupportedException("Read-only");
        }

        public override string GetRealType()
        {
            // Names the IList<DateTime> interface rather than a concrete class; ToRealObject is
            // overridden and never uses it.
            return typeof(IList<DateTime>).AssemblyQualifiedName;
        }
        #endregion

        #region IList members
	    public int IndexOf(DateTime item) 
        {
		    return store.IndexOf(item);    
	    }
   	    public void Insert(int index, DateTime item) 
        {
		    store.Insert(index, item);
	    }	  
   	    public void RemoveAt(int index) 
        {
		    store.RemoveAt(index);
	    }   
	    public void Add(DateTime item) 
        {
		    store.Add(item);
	    }    
	    public void Clear() 
        {
		    store.Clear();
	    } 
        public bool Contains(DateTime item) 
        {
		    return store.Contains(item);
	    }	
	    public void CopyTo(DateTime[] array, int arrayIndex) 
        {
            store.CopyTo(array, arrayIndex);
	    }	    
	    public int Count 
        {
		    get { return store.Count; }
	    }
	    public bool IsReadOnly 
        {            
	        get { return true; }
	    }	    
	    public bool Remove(DateTime item) 
        {
		    return store.Remove(item);
	    }   	    
	    /// <summary>
	    /// The public GetEnumerator lets foreach use the list enumerator directly.
	    /// </summary>
	    public IEnumerator<DateTime> GetEnumerator() 
        {
		    return store.GetEnumerator();
	    }
		#endregion

	    IEnumerator IEnumerable.GetEnumerator() 
        {
		    return store.GetEnumerator();
	    }	    
        #region IList<DateTime> Members
        public DateTime this[int index]
        {
            get
            {
                return store[index];
            }
            set
            {
                // An out-of-range index throws from the list.
                store[index] = value; 
            }
        }
        #endregion
    }
}
