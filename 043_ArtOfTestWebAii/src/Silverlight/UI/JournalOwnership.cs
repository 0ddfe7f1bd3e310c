namespace ArtOfTest.WebAii.Silverlight.UI
{
    /// <summary>  
    ///  The "owner" can be either this element or its parent.  The parent is obtained by using  
    ///  the visual parent only.  If there is no contained journal, then the "parent" of this element  
    ///  is the journal owner.  
    /// </summary>  
    public enum JournalOwnership
    {
        /// <summary>  
        ///  The first element that isn't UsesParentJournal walking up the tree owns the Journal.   
        ///  This is the default value.  
        /// </summary>  
        Automatic,
        /// <summary>  
        ///  This element owns the journal and doesn't inherit from the parent if one is present.  
        /// </summary>  
        OwnsJournal,
        /// <summary>  
        ///  This element uses the parent journal or has no journal.  If there is a journal in  
        ///  the parent tree, we'll use it.  If there isn't, this element won't have a journal.   
        /// </summary>  
        UsesParentJournal,
    }
}
