using ArtOfTest.Common.Design.ProjectModel.Elements;

namespace ArtOfTest.Common.Design.Extensibility
{
	/// <summary>
	/// Return type for methods that search for elements on a target.
	/// </summary>
    public class ElementFindResult
    {
		/// <summary>
		/// Host and image flags are set only through properties; the three-argument constructor
		/// does not touch them.
		/// </summary>
		private bool _elementFound;
		private string _errorMessage;
		private FindExpressionElement _findExpression;
		private ArtOfTest.Common.IAutomationHost _host;
		private bool foundByImage;

		public ElementFindResult( )
		{
		}

		/// <summary>
		/// The error message is stored as given, so a found result can still carry one.
		/// </summary>
		public ElementFindResult( bool found, string error, FindExpressionElement expr )
		{
			_elementFound = found;
			_errorMessage = error;
			_findExpression = expr;
		}

		/// <summary>
		/// Whether the element was found or not
		/// </summary>
		public bool Found
		{
			get { return _elementFound; }
			set { _elementFound = value; }
		}

		/// <summary>
		/// Error message if any error occured when searching for element.
		/// </summary>
		public string ErrorMessage
		{
			get { return _errorMessage; }
			set { _errorMessage = value; }
		}

		/// <summary>
		/// Whether the element was found by image.
		/// </summary>
		public bool FoundByImage
		{
			get { return foundByImage; }
			set { foundByImage = value; }
		}

		/// <summary>
		/// contains the information about the last (LAST) srcImage that was found
		/// </summary>
		public ArtOfTest.Common.ImageSearchClause ImageCluase { get; set; }

		/// <summary>
		/// The element search result.
		/// </summary>
		public FindExpressionElement Expression
		{
			get { return _findExpression; }
			set { _findExpression = value; }
		}

		/// <summary>
		/// The host to search on.
		/// </summary>
		public ArtOfTest.Common.IAutomationHost TargetHost
		{
			get { return _host; }
			set { _host = value; }
		}


    }
}
