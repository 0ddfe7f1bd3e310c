/*
 * Exposes a sliding zone, found as a table whose class contains rspSlideZone, as a test control.
 * Its properties and actions run script against the client object that is looked up by the
 * element's ID. Each getter makes a fresh client call, so nothing is cached, and AssignElement
 * only validates the element.
 */
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;

using ArtOfTest.WebAii.Controls.HtmlControls;

namespace Telerik.WebAii.Controls.Html
{
    public class RadSlidingZone : HtmlTable
    {
        #region Fields (1)
        #endregion Fields

        #region Constructors (2)
        private HtmlFindExpression locator;

        public RadSlidingZone()
        {
            InitializeLocator();
        }

        public RadSlidingZone(Element element)
            : base(element)
        {
            InitializeLocator();
        }

        #endregion Constructors

        #region Properties (3)

        public override ArtOfTest.Common.IFindExpression LocatorExpression
        {
            get
            {
                return locator;
            }
        }


        public override string ClientSideLocator
        {
            // The lookup uses the table element's own ID, so it resolves only when the client
            // component is registered under that same ID.
            get { return string.Format("$find('{0}')", this.ID); }
        }


        public bool ClickToOpen
        {
            get { return CallMethod<bool>("get_clickToOpen()"); }
            // The bool is written as an unquoted lowercase literal, so the script receives a
            // boolean rather than a string.
            set { string command = string.Format("set_clickToOpen({0})", value ? "true" : "false"); CallMethod<string>(command); }
        }

        public SplitterSlideDirection SlideDirection
        {
            get
            {
                // Reads a private client field. Values 1 to 3 map to Right, Left and Top; any
                // other number, 0 included, falls back to Bottom.
                int result = CallMethod<int>("_slideDirection");
                switch (result)
                {
                    case 1: return SplitterSlideDirection.Right;
                    case 2: return SplitterSlideDirection.Left;
                    case 3: return SplitterSlideDirection.Top;
                    default: return SplitterSlideDirection.Bottom;
                }
            }
        }

        public int PaneCount
        {
            // Counted on the client at the moment of the call.
            get { return CallMethod<int>("getPanes().length"); }
        }

        #endregion Properties

        #region Public Methods (3)

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            ValidateControl();
        }

        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        public void Expand(string id)
        {
            // The id is placed between single quotes as given, so it must not contain a quote.
            base.CallMethod(string.Format("ExpandPane('{0}')", id));
        }

        #endregion Public Methods

        #region Private methods (1)

        private void InitializeLocator()
        {
            this.locator = new HtmlFindExpression("class=~rspSlideZone", "TagName=table");
        }
        #endregion
    }
}
