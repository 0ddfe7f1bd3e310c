/*
 * Holds an element id that is set in the constructor, together with a find expression that can be
 * changed; both setters only assign when the value is different.
 */
namespace ArtOfTest.WebAii.BrowserSpecialized.MicrosoftEdge
{
    internal class EdgeElement
    {
        private string _id;
        private string _findExpression;

        internal EdgeElement(string id)
        {
            _id = id;
        }

        public string ID
        {
            get { return _id; }
            private set 
            {  
                if(_id != value)
                {
                    _id = value;
                }
            }
        }

        public string FindExpression
        {
            get { return _findExpression; }
            set
            {
                if (_findExpression != value)
                {
                    _findExpression = value;
                }
            }
        }
    }
}
