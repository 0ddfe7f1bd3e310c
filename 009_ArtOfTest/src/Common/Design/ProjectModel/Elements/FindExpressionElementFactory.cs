namespace ArtOfTest.Common.Design.ProjectModel.Elements
{
	using System.Collections.Generic;
	using ArtOfTest.Common;

	/// <summary>
	///     This class enables the serialization of find expressions and allow resolution
	///     of the original find expression type.
	/// </summary>
	internal class FindExpressionElementFactory :
		IFindExpressionFactory
	{
		#region Constructor

		/// <summary>
		///     Static constructor.
		/// </summary>
		static FindExpressionElementFactory()
		{
			Instance = new FindExpressionElementFactory();
		}

		/// <summary>
		///     Private constructor for this singleton class.
		/// </summary>
		private FindExpressionElementFactory()
		{
		}
		#endregion

		#region Public Properties

		/// <summary>
		///     Gets the singleton
		/// </summary>
		public static FindExpressionElementFactory Instance { get; private set; }

		#endregion

		#region IFindExpressionFactory

		/// <summary>
		///     Creates a new find expression element of a certain type
		/// </summary>
		/// <returns>
		///     Returns an implementation of IFindExpressionElement.
		/// </returns>
		public IFindExpressionElement Create(IFindExpression expr)
		{
			// Holds exactly one pair, the given expression tagged with the technology picked
			// below.
			var expressions = new List<KeyValuePair<TechnologyType, IFindExpression>>();
			// Anything that is neither an HTML nor a XAML find expression, including null, stays
			// tagged as InternalSystem.
			TechnologyType type = TechnologyType.InternalSystem;
			if (expr is FindExpression<WebAii.Core.HtmlFindClause>)
			{
				type = TechnologyType.Web;
			}
			else if (expr is FindExpression<WebAii.Silverlight.XamlFindClause>)
			{
				type = TechnologyType.Silverlight;
			}

			expressions.Add(new KeyValuePair<TechnologyType, IFindExpression>(
				type,
				expr));
			// The type passed here matches the tag on the single pair; the name is left empty and
			// the last argument is zero.
			return new FindExpressionElement(expressions, string.Empty, type, 0);
		}

		#endregion
	}
}
