/*
 * Base for generated test code that holds the type name, the parsed coded steps and a parse error
 * state, and builds coded step attribute text from a step description. GetAttributeParams quotes
 * the description for C# or VB and keeps any ConnectToPopup or RequiresSilverlight pieces outside
 * the quotes. It appends these parameters when the step is a popup dialog handler, or a XAML step
 * in a web test. Static regexes check descriptions, method names and class names, and find braces
 * that share a line with code.
 */
using System;
using System.Collections.Generic;
using System.Text;

using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.Common;
using System.Text.RegularExpressions;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;

namespace ArtOfTest.WebAii.Design.CodeGeneration
{
	internal abstract class TestCodeBase
	{
		#region Fields (6)

		protected string _fullyQualifiedTypeName;
		protected bool _hasParsingError = false;
		protected string _parsingErrorDescription;
		protected ParsedCodeStepsCollection _parsedSteps;
		protected List<string> _testClassFunctionNames;
		protected string _testPath;

		#endregion Fields

		#region Properties (5)

		public string TestPath
		{
			get { return _testPath; }
			set { _testPath = value; }
		}

		public ParsedCodeStepsCollection ParsedCodedSteps
		{
			get { return _parsedSteps; }
		}

		public bool HasParsingError
		{
			get { return _hasParsingError; }
		}

		public string ParsingErrorDescription
		{
			get { return _parsingErrorDescription; }
		}

		public string FullyQualifiedClassName
		{
			get
			{
				return _fullyQualifiedTypeName;
			}
		}
		#endregion Properties

		#region Methods

		internal virtual void Activate()
		{

		}

		/// <summary>
		/// Records the error and traces it. Nothing in this class clears the flag afterward.
		/// </summary>
		public virtual void SetInError(string error)
		{
			_hasParsingError = true;
			_parsingErrorDescription = error;
			TraceInfo.Error.WriteLine(error);
		}

		internal abstract void GotoCodedStep(string functionId);

		/// <summary>
		/// VB named arguments use ":=", so ("ConnectToPopup", "true") gives ConnectToPopup:=true in
		/// VB and ConnectToPopup=true otherwise.
		/// </summary>
		internal string EmitAttributeParam(string name, string value,
			ProjectLanguage language)
		{
			if (language == ProjectLanguage.VB)
			{
				return String.Format("{0}:={1}", name, value);
			}

			return String.Format("{0}={1}", name, value);
		}

		internal string GetAttributeParams(string description, AutomationStep step,
			ProjectLanguage language)
		{
			// The incoming description argument is replaced by the step's description with every
			// quote removed. Because of that, the C# branch always adds the verbatim @" opener.
			description = step.Description.Replace("@\"", String.Empty).Replace("\"", String.Empty);
			StringBuilder newDescription = new StringBuilder();
			if (language == ProjectLanguage.CSharp)
			{
				if (!description.StartsWith("@\""))
				{
					newDescription.Append("@\"");
				}
			}
			else
			{
				newDescription.Append("\"");
			}

			// Comma pieces are joined back into the quoted text until one starts with a known
			// attribute name. For example, "Click, then wait, RequiresSilverlight=true" gives
			// @"Click, then wait", RequiresSilverlight=true in C#.
			string[] descArray = description.Split(',');

			newDescription.Append(descArray[0]);

			// Defaults to the piece count, so when no attribute piece is found, nothing follows
			// the closing quote.
			var paramIndex = descArray.Length;

			for (int i = 1; descArray.Length > i; i++)
			{
				if (IsParamAttribute(descArray[i]))
				{
					paramIndex = i;
					break;
				}

				newDescription.Append(",");
				newDescription.Append(descArray[i]);
			}

			newDescription.Append("\"");

			// Format attributes
			for (int i = paramIndex; descArray.Length > i; i++)
			{
				newDescription.Append(",");
				newDescription.Append(descArray[i]);
			}

			var dialogStep = step.AutoStep as HtmlDialogHandlerDescriptor;
			if (dialogStep != null && dialogStep.HandleState == HandleState.Popup)
			{
				newDescription.Append(", ");
				newDescription.Append(EmitAttributeParam("ConnectToPopup", "true", language));
			}

			// Web tests with XAML action or verification steps get RequiresSilverlight=true, which
			// ParsedCodeStepBase.RequiresSilverlight later reads back from the description.
			if (step.OwnerTest.TestType == TestType.Web
				&& (step.AutoStep is XamlActionDescriptor || step.AutoStep is XamlVerificationDescriptor))
			{
				newDescription.Append(", ");
				newDescription.Append(EmitAttributeParam("RequiresSilverlight", "true", language));

			}



			return newDescription.ToString();
		}

		/// <summary>
		/// Leading spaces left by the comma split are trimmed before the prefix check.
		/// </summary>
		private bool IsParamAttribute(string param)
		{
			var attributeValue = param.Trim();

			return attributeValue.StartsWith("ConnectToPopup") || attributeValue.StartsWith("RequiresSilverlight");
		}

		/// <summary>
		/// Each space becomes '_'. Letters, digits, '_' and '@' are kept, and every other character
		/// is dropped, so "My test-1" gives "My_test1".
		/// </summary>
		internal static string GetValidName(string currentName)
		{
			StringBuilder sb = new StringBuilder();

			foreach (char c in currentName.ToCharArray())
			{
				if (c == ' ')
				{
					sb.Append('_');
				}
				if (char.IsLetter(c) | char.IsDigit(c) | c == '_' | c == '@')
				{
					sb.Append(c);
				}

			}

			return sb.ToString();
		}
		#endregion Methods

		#region Static Memebers
		/// <summary>
		/// Matches only text that contains no double quote.
		/// </summary>
		internal static Regex validateDescription = new Regex(@"^[^""]*$",
			RegexOptions.Compiled);
		/// <summary>
		/// Requires a leading letter or underscore followed by word characters.
		/// </summary>
		internal static Regex validateMethod = new Regex(@"^[a-zA-Z_]\w*$",
			RegexOptions.Compiled);
		/// <summary>
		/// Matches a leading digit or any non-word character anywhere in the name.
		/// </summary>
		internal static Regex invalidClassChars = new Regex(@"^\d|\W",
			RegexOptions.Compiled);
		/// <summary>
		/// An opening brace with code after it on its line; the match ends at the code's first character.
		/// </summary>
		internal static Regex openBracket = new Regex(@"\{[ \t]*[^\s]",
			RegexOptions.Compiled);
		/// <summary>
		/// A closing brace with code before it on its line; the match ends at the brace.
		/// </summary>
		internal static Regex closeBracket = new Regex(@"[^\s][ \t]*\}",
			RegexOptions.Compiled);
		#endregion

	}
}
