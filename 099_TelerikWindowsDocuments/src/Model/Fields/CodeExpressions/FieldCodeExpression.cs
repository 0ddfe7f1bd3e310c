using System;
using System.Collections.Generic;
using System.Text;

namespace Telerik.Windows.Documents.Model.Fields.CodeExpressions
{
	/// <summary>
	/// A field's code read into its parts: the field type, the field argument and the switches, as in
	/// HYPERLINK "http://host/" \t "_blank". Words are separated by white space; quotes hold text with
	/// spaces (a backslash before a quote or a backslash keeps it in the text); a word starting with a
	/// backslash is a switch and the word after it, if it is no switch, is its argument. A field nested in
	/// the code stands as one word.
	/// </summary>
	public class FieldCodeExpression
	{
		private readonly List<FieldSwitchNode> switches = new List<FieldSwitchNode>();

		public string FieldTypeName
		{
			get;
			private set;
		}

		public IFieldArgumentNode FieldArgumentNode
		{
			get;
			private set;
		}

		public IEnumerable<FieldSwitchNode> Switches
		{
			get
			{
				return this.switches;
			}
		}

		public bool ContainsSwitch(string switchName)
		{
			return this.GetFieldSwitch(switchName) != null;
		}

		public FieldSwitchNode GetFieldSwitch(string switchName)
		{
			// Switch names are compared as written: \h and \H may be two switches.
			return this.switches.Find(s => s.SwitchName == switchName);
		}

		public IFieldArgumentNode GetSwitchArgument(string switchName)
		{
			FieldSwitchNode fieldSwitch = this.GetFieldSwitch(switchName);
			return fieldSwitch != null ? fieldSwitch.FieldArgumentNode : null;
		}

		/// <summary>
		/// Reads the code fragment; null if it has no field type.
		/// </summary>
		public static FieldCodeExpression Parse(DocumentFragment codeFragment)
		{
			List<Token> tokens = Tokenize(codeFragment);
			if (tokens.Count == 0 || tokens[0].Field != null || tokens[0].Quoted)
			{
				return null;
			}
			FieldCodeExpression expression = new FieldCodeExpression();
			expression.FieldTypeName = tokens[0].Text;
			FieldSwitchNode lastSwitch = null;
			for (int i = 1; i < tokens.Count; i++)
			{
				Token token = tokens[i];
				if (token.IsSwitch)
				{
					lastSwitch = new FieldSwitchNode(token.Text);
					expression.switches.Add(lastSwitch);
					continue;
				}
				IFieldArgumentNode argument = token.Field != null ? (IFieldArgumentNode)new NestedFieldArgumentNode(token.Field) : new LiteralFieldArgumentNode(token.Text);
				if (lastSwitch != null)
				{
					lastSwitch.FieldArgumentNode = argument;
					lastSwitch = null;
				}
				else if (expression.FieldArgumentNode == null)
				{
					expression.FieldArgumentNode = argument;
				}
			}
			return expression;
		}

		private static List<Token> Tokenize(DocumentFragment codeFragment)
		{
			List<Token> tokens = new List<Token>();
			StringBuilder word = null;
			bool quoted = false;
			bool wasQuoted = false;
			AnnotationRangeEnd skipUntil = null;
			Action endWord = () =>
			{
				if (word != null)
				{
					tokens.Add(new Token { Text = word.ToString(), Quoted = wasQuoted });
					word = null;
					wasQuoted = false;
				}
			};
			foreach (Inline inline in codeFragment.GetInlines())
			{
				if (skipUntil != null)
				{
					if (object.ReferenceEquals(inline, skipUntil))
					{
						skipUntil = null;
					}
					continue;
				}
				FieldRangeStart nestedStart = inline as FieldRangeStart;
				if (nestedStart != null)
				{
					endWord();
					tokens.Add(new Token { Field = nestedStart.Field });
					skipUntil = nestedStart.End;
					continue;
				}
				Span span = inline as Span;
				if (span == null || span.Text == null)
				{
					continue;
				}
				string text = span.Text;
				for (int i = 0; i < text.Length; i++)
				{
					char c = text[i];
					if (quoted)
					{
						if (c == '\\' && i + 1 < text.Length && (text[i + 1] == '"' || text[i + 1] == '\\'))
						{
							word.Append(text[++i]);
						}
						else if (c == '"')
						{
							quoted = false;
						}
						else
						{
							word.Append(c);
						}
					}
					else if (char.IsWhiteSpace(c))
					{
						endWord();
					}
					else if (c == '"')
					{
						if (word == null)
						{
							word = new StringBuilder();
						}
						quoted = true;
						wasQuoted = true;
					}
					else
					{
						if (word == null)
						{
							word = new StringBuilder();
						}
						word.Append(c);
					}
				}
			}
			endWord();
			return tokens;
		}

		private class Token
		{
			public string Text;

			public bool Quoted;

			public Field Field;

			public bool IsSwitch
			{
				get
				{
					return this.Field == null && !this.Quoted && this.Text.Length > 1 && this.Text[0] == '\\';
				}
			}
		}
	}
}
