/*
 * Holds the function name, description and error text of a parsed coded step, and indexes such
 * steps by function name in a keyed collection. A step can report whether its description text
 * sets RequiresSilverlight to true.
 */
using System;

namespace ArtOfTest.WebAii.Design.CodeGeneration
{
	public abstract class ParsedCodeStepBase
	{
		#region Fields(3)

		string _errorText;
		string _description;
		string _functionName;

		#endregion Fields

		#region Properties(3)

		public string FunctionName
		{
			get { return _functionName; }
			protected set { _functionName = value; }
		}

		public string Description
		{
			get { return _description; }
			protected set { _description = value; }
		}

		public string ErrorText
		{
			get { return _errorText; }
			set { _errorText = value; }
		}

		#endregion Properties

		#region Methods (1)

		/// <summary>
		/// Finds "RequiresSilverlight", then the next '=' after it, and checks whether the text
		/// from that '=' on, with spaces and '=' trimmed, starts with "true" in any case. For
		/// example, "Click, RequiresSilverlight = True" gives true. A null Description throws, and
		/// the catch turns that into false.
		/// </summary>
		public bool RequiresSilverlight()
		{
			try
			{
				int silverlightParam = Description.IndexOf("RequiresSilverlight", 0);
				if (silverlightParam != -1)
				{
					silverlightParam = Description.IndexOf('=', silverlightParam);
					if (silverlightParam != -1)
					{
						if (Description.Substring(silverlightParam)
							.Trim().Trim(new char[] { '=' }).Trim().StartsWith("true", StringComparison.OrdinalIgnoreCase))
						{
							return true;
						}
						return false;
					}
				}
				return false;
			}
			catch
			{

				return false;
			}
		}

		#endregion Methods
	}

	public class ParsedCodeStepsCollection : System.Collections.ObjectModel.KeyedCollection<string, ParsedCodeStepBase>
	{
		#region Methods (1)

		// Methods (1) 

		protected override string GetKeyForItem(ParsedCodeStepBase item)
		{
			// Steps are keyed by FunctionName, so adding two steps with the same function name
			// makes KeyedCollection throw.
			return item.FunctionName;
		}

		#endregion Methods
	}
}
