/*
 * Keeps the manager it is given, for page accessors; it defines no pages.
 */
using ArtOfTest.WebAii.Core;

namespace TestStudioProject5
{   
	#region [ Project's Pages ]

	public class Pages
	{
        ArtOfTest.WebAii.Core.Manager _manager;
        public Pages(ArtOfTest.WebAii.Core.Manager manager)
        {
            _manager = manager;
        }
    }

	#endregion
}
