using System;
using System.Collections.Generic;
using System.Linq;

namespace ArtOfTest.Common.Serialization
{
    /// <summary>
    /// Stores data from XmlPersistables that the Load function can't use
    /// </summary>
    /// <remarks>
    /// This object is used to store data from XmlPersistable objects that are loaded
    /// from the store but whose Load function can't use the information contained in the store.
    /// For example, suppose we have a class named A1V1 that implements IXmlPersistable that is at Version 1.
    /// A1V1 could have fields A, B, and C. We create an A1V1 object au1 set A=1, B=2, and C=3 and save au1
    /// to a store as s1.  Now we create a IXmlPersistable class B1V1.  We can load au1 into au2 passing s1
    /// to au2's Load.  au2 populates A and B.  The value of C is stored in au2's XmlBlob.  au2 is saved to s2
    /// and A and B are of course saved, but C is also stored.  Now, A2V2 is released, and C was split into
    /// two values D and E.  If A2V2 sees a store that is from V1, it knows the B data is present and to look
    /// in B for C.  When saving A2V2 objects again, C is saved out again.
    /// 
    /// This way if there is ever anything in A's store that Load doesn't know what to do with, the data is
    /// still preserved.
    /// </remarks>
    [Serializable]
    public class XmlBlob
    {
        /// <summary>
        /// Each entry holds the OuterXml of one element that could not be loaded, and AddBlob adds
        /// it back when saving.
        /// </summary>
        private List<string> _unknowns;

        /// <summary>
        /// Store in which unknowns are kept
        /// </summary>
        public List<string> Unknowns
        {
            get
            {
                // Created on first access, so Unknowns never returns null and a new blob holds
                // nothing until something is added.
                if (_unknowns == null)
                    _unknowns = new List<string>();
                return _unknowns;
            }
        }
    }
}
