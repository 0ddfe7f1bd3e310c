using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace BitMapProblem
{
    public class Page
    {
        /// <summary>
        /// Set only by the constructor; nothing here replaces it afterwards.
        /// </summary>
        private Manager _manager;

        /// <summary>
        /// Page constructor
        /// </summary>
        /// <param name="manager"> Reference to Manager associated with the Page</param>
        public Page(Manager manager) 
        {
            _manager = manager;
        }

		// Timeout to be used when working inside frames
        private static int s_frameTimeout = 5000;

        
     }
}                                                    
