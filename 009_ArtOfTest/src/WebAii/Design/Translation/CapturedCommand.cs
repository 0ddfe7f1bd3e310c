/*
 * Carries one recorded user action into translation. It holds the command type, up to two target
 * elements each with an action-point offset, the page, a drawing surface and an untyped data
 * payload. Every value except ElementRect arrives through the constructor. All of them except
 * PageUri can be replaced later through their properties.
 */
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using System.Drawing;
using ArtOfTest.WebAii.Design.ProjectModel;


namespace ArtOfTest.WebAii.Design.Translation
{
    public class CapturedCommand
    {
        #region Fields (9) 

        private CommandType _commandType;
        private ArtOfTest.WebAii.ObjectModel.Element _element;
        /// <summary>
        /// The second element and its offset (_xyOffSet2) are stored exactly as given. Nothing in
        /// this class requires them, so either one may be null.
        /// </summary>
        private ArtOfTest.WebAii.ObjectModel.Element _element2;
        private Rectangle _elementRect;
        /// <summary>
        /// The reference is kept as passed, so the Graphics object is shared with whoever supplied
        /// it.
        /// </summary>
        private Graphics _graphics;
        /// <summary>
        /// The payload is untyped and stored as given, so readers have to cast it themselves.
        /// </summary>
        private object _data;
        private PageUri _pageUri;
        private ActionPoint _xyOffSet;
        private ActionPoint _xyOffSet2;

        #endregion Fields 

        #region Constructors (1) 

        public CapturedCommand(
            CommandType commandType
            , ArtOfTest.WebAii.ObjectModel.Element element
            , ActionPoint xyOffSet
            , ArtOfTest.WebAii.ObjectModel.Element element2
            , ActionPoint xyOffSet2
            , PageUri pageUri
            , System.Drawing.Graphics graphics
            , object data)
        {
            this._commandType = commandType;
            this._element = element;
            this._element2 = element2;
            this._graphics = (Graphics)graphics;
            this._xyOffSet = xyOffSet;
            this._data = data;
            this._pageUri = pageUri;
            _xyOffSet2 = xyOffSet2;

            // ElementRect has no constructor parameter, so it starts as Rectangle.Empty until it
            // is assigned through its property.
            _elementRect = Rectangle.Empty;
        }

        #endregion Constructors 

        #region Properties (9) 

        public CommandType CommandType
        {
            get { return _commandType; }
            set { _commandType = value; }
        }

        public Element Element2
        {
            get { return _element2; }
            set { _element2 = value; }
        }

        public Element Element
        {
            get { return _element; }
            set { _element = value; }
        }

        public Graphics Graphics
        {
            get { return _graphics; }
            set { _graphics = value; }
        }

        public Rectangle ElementRect
        {
            get { return _elementRect; }
            set { _elementRect = value; }
        }

        public ActionPoint XYOffset
        {
            get { return _xyOffSet; }
            set { _xyOffSet = value; }
        }

        public ActionPoint XYOffset2
        {
            get { return _xyOffSet2; }
            set { _xyOffSet2 = value; }
        }

        public object Data
        {
            get { return _data; }
            set { _data = value; }
        }

        /// <summary>
        /// There is no setter, so the page stays fixed from construction on.
        /// </summary>
        public PageUri PageUri
        {
            get { return _pageUri; }
        }



        #endregion Properties 
    }
}
