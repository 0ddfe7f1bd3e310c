/*
 * Static helpers used while evaluating fields. A heading level number is expanded into a
 * comma-separated list of heading style names, and the document's paragraphs are scanned against
 * that list. Numbers are formatted by format-switch names, and numbering formats and caption
 * separators are converted to strings. Another helper finds a bookmark whose start and end sit
 * right at the edges of a given range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Telerik.Windows.Documents.DocumentStructure;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Documents.Model.Fields
{
	internal static class FieldsHelperMethods
	{
		/// <summary>
		/// Returns null when no level is given or no matching heading paragraph is found; otherwise
		/// returns a position at the start of that heading.
		/// </summary>
		internal static DocumentPosition GetStartPositionOfPreviousHeading(int? restartCountingOnHeadingLevel, RadDocument document, Paragraph beforeParagraph, bool allBefore = true)
		{
			if (!restartCountingOnHeadingLevel.HasValue)
			{
				return null;
			}
			Paragraph previousParagraphWithStyle = FieldsHelperMethods.GetPreviousParagraphWithStyle(restartCountingOnHeadingLevel.Value.ToString(), document, beforeParagraph, allBefore);
			if (previousParagraphWithStyle == null)
			{
				return null;
			}
			DocumentPosition documentPosition = new DocumentPosition(document);
			documentPosition.MoveToStartOfDocumentElement(previousParagraphWithStyle);
			return documentPosition;
		}

		internal static List<Paragraph> GetAllHeadingParagraphs(RadDocument document)
		{
			List<Paragraph> headingParagraphs = new List<Paragraph>();
			foreach (Paragraph paragraph in document.EnumerateChildrenOfType<Paragraph>())
			{
				if (!FieldsHelperMethods.IsHeadingStyleName(paragraph.StyleName))
				{
					continue;
				}
				headingParagraphs.Add(paragraph);
			}
			return headingParagraphs;
		}

		internal static Paragraph GetPreviousParagraphWithStyle(string styleName, RadDocument document, Paragraph beforeParagraph, bool allBefore = true)
		{
			if (styleName == null)
			{
				return null;
			}
			string styleNameFromNumberIfPossible = FieldsHelperMethods.GetStyleNameFromNumberIfPossible(styleName, allBefore);
			// For example, "2" with allBefore becomes "Heading1,Heading2", so a paragraph with
			// either style name matches.
			List<string> includedStyleNames = styleNameFromNumberIfPossible.Split(new char[] { ',' }).ToList<string>();
			Paragraph paragraph = beforeParagraph;
			Paragraph stylizedParagraph = null;
			// The scan runs in document order and remembers the last match. It stops at
			// beforeParagraph only once a match exists, so beforeParagraph itself can match when
			// nothing came before it. If nothing matches before it, a later match may be returned,
			// or null if there is none.
			foreach (Paragraph currentParagraph in document.EnumerateChildrenOfType<Paragraph>())
			{
				if (object.ReferenceEquals(paragraph, currentParagraph) && stylizedParagraph != null)
				{
					break;
				}
				if (!includedStyleNames.Contains(currentParagraph.StyleName))
				{
					continue;
				}
				stylizedParagraph = currentParagraph;
			}
			return stylizedParagraph;
		}

		internal static string GetStyleNameFromNumberIfPossible(string styleName, bool allBefore = false)
		{
			int headingLevel;
			// Non-numeric names and numbers outside 1 to 9 are returned unchanged. For example,
			// ("3", true) gives "Heading1,Heading2,Heading3", while ("3", false) gives "Heading3".
			if (!int.TryParse(styleName, out headingLevel) || headingLevel > 9 || headingLevel < 1)
			{
				return styleName;
			}
			StringBuilder sb = new StringBuilder(string.Empty);
			if (allBefore)
			{
				for (int i = 1; i <= headingLevel; i++)
				{
					sb.Append("Heading").Append(i.ToString());
					if (i < headingLevel)
					{
						sb.Append(",");
					}
				}
			}
			else
			{
				sb.Append("Heading").Append(headingLevel.ToString());
			}
			return sb.ToString();
		}

		internal static string GetNumberResultWithFormatting(int num, string formatting)
		{
			string result;
			if (formatting != null)
			{
				// Both the field-switch spelling and the NumberingFormat name are accepted, and
				// null or unknown formatting falls back to plain decimal. For example, 255 with
				// "Hex" gives "FF" and with "ArabicDash" gives "- 255 -".
				switch (formatting)
				{
					case "ARABIC":
					case "Arabic":
					{
						result = num.ToString();
						return result;
					}
					case "ALPHABETIC":
					case "AlphabeticUpper":
					{
						result = TelerikUtils.IntegerToLetterString(num).ToUpper();
						return result;
					}
					case "alphabetic":
					case "AlphabeticLower":
					{
						result = TelerikUtils.IntegerToLetterString(num);
						return result;
					}
					case "ArabicDash":
					{
						result = string.Format("- {0} -", num);
						return result;
					}
					case "Hex":
					{
						result = string.Format("{0:X}", num);
						return result;
					}
					case "roman":
					case "RomanLower":
					{
						result = MathUtilities.IntegerToRomanString(num);
						return result;
					}
					case "Roman":
					case "RomanUpper":
					{
						result = MathUtilities.IntegerToRomanString(num).ToUpper();
						return result;
					}
				}
			}
			result = num.ToString();
			return result;
		}

		/// <summary>
		/// Each returned string is one that GetNumberResultWithFormatting accepts, and any format
		/// not listed maps to ARABIC.
		/// </summary>
		internal static string ConvertNumberingFormatToGeneralSwitchArgument(NumberingFormat formatting)
		{
			string switchArgument;
			switch (formatting)
			{
				case NumberingFormat.AlphabeticUpper:
				{
					switchArgument = "ALPHABETIC";
					break;
				}
				case NumberingFormat.AlphabeticLower:
				{
					switchArgument = "alphabetic";
					break;
				}
				case NumberingFormat.ArabicDash:
				{
					switchArgument = NumberingFormat.ArabicDash.ToString();
					break;
				}
				case NumberingFormat.Hex:
				{
					switchArgument = NumberingFormat.Hex.ToString();
					break;
				}
				case NumberingFormat.RomanLower:
				{
					switchArgument = "roman";
					break;
				}
				case NumberingFormat.RomanUpper:
				{
					switchArgument = "Roman";
					break;
				}
				default:
				{
					switchArgument = "ARABIC";
					break;
				}
			}
			return switchArgument;
		}

		internal static string ConvertSeparatorTypeToString(CaptionSeparatorType separatorType)
		{
			string separator;
			switch (separatorType)
			{
				case CaptionSeparatorType.Period:
				{
					separator = ".";
					break;
				}
				case CaptionSeparatorType.Colon:
				{
					separator = ":";
					break;
				}
				// Any separator type other than Period and Colon maps to a hyphen.
				default:
				{
					separator = "-";
					break;
				}
			}
			return separator;
		}

		/// <summary>
		/// Matches only the exact names Heading1 through Heading9; a null name returns false.
		/// </summary>
		internal static bool IsHeadingStyleName(string styleName)
		{
			for (int i = 1; i <= 9; i++)
			{
				if (styleName == "Heading" + i.ToString())
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Succeeds only when some bookmark starts in the run of bookmark markers right at start
		/// and ends in the run right before end, both within start's paragraph.
		/// </summary>
		internal static bool TryFindAppropriateBookmark(DocumentPosition start, DocumentPosition end, out string bookmarkName, bool skipTOCEnd = false)
		{
			bookmarkName = null;
			List<string> bmkStarts = new List<string>();
			HashSet<string> bmkEnds = new HashSet<string>();
			Paragraph paragraph = start.GetCurrentParagraphBox().AssociatedParagraph;
			DocumentElement documentElement = start.GetCurrentInline();
			// With skipTOCEnd set, a table-of-contents field end sitting at start is stepped over,
			// so bookmarks after it are considered.
			if (skipTOCEnd && documentElement is FieldRangeEnd && ((FieldRangeEnd)documentElement).FieldRangeStart.Field is TableOfContentsField)
			{
				documentElement = DocumentStructureCollection.GetNextSibling(documentElement.FirstLayoutBox).AssociatedDocumentElement;
			}
			// Walks forward over consecutive bookmark markers in start's paragraph, collecting the
			// names of those that open a bookmark.
			while (object.ReferenceEquals(documentElement.Parent, paragraph) && (documentElement is BookmarkRangeStart || documentElement is BookmarkRangeEnd))
			{
				BookmarkRangeStart bookmarkRangeStart = documentElement as BookmarkRangeStart;
				if (bookmarkRangeStart != null)
				{
					bmkStarts.Add(bookmarkRangeStart.Name);
				}
				documentElement = documentElement.NextSibling;
			}
			if (bmkStarts.Count == 0)
			{
				return false;
			}
			// Walks backward from end over consecutive bookmark markers in the same paragraph,
			// collecting the names of the bookmarks they close.
			for (documentElement = end.GetPreviousInline(); object.ReferenceEquals(documentElement.Parent, paragraph) && (documentElement is BookmarkRangeStart || documentElement is BookmarkRangeEnd); documentElement = documentElement.PreviousSibling)
			{
				BookmarkRangeEnd bookmarkRangeEnd = documentElement as BookmarkRangeEnd;
				if (bookmarkRangeEnd != null)
				{
					bmkEnds.Add(((BookmarkRangeStart)bookmarkRangeEnd.Start).Name);
				}
			}
			if (bmkEnds.Count == 0)
			{
				return false;
			}
			// The first collected start, in forward order, whose bookmark also closes before end
			// is chosen.
			bookmarkName = bmkStarts.FirstOrDefault<string>((string bmkStart) => bmkEnds.Contains(bmkStart));
			return !string.IsNullOrEmpty(bookmarkName);
		}

		internal static List<string> GetCaptionSeprators()
		{
			List<string> separators = new List<string>();
			foreach (CaptionSeparatorType separatorType in FieldsHelperMethods.GetValues<CaptionSeparatorType>(typeof(CaptionSeparatorType)))
			{
				separators.Add(FieldsHelperMethods.ConvertSeparatorTypeToString(separatorType));
			}
			return separators;
		}

		internal static List<T> GetValues<T>(Type enumType)
		{
			List<T> values = new List<T>();
			// Enum members appear as literal public static fields, so filtering on IsLiteral
			// yields the enum values; GetValue ignores its instance argument for static fields.
			IEnumerable<FieldInfo> fieldInfos = enumType.GetFields().Where<FieldInfo>((FieldInfo field) => field.IsLiteral);
			foreach (FieldInfo fieldInfo in fieldInfos)
			{
				values.Add((T)fieldInfo.GetValue(enumType));
			}
			return values;
		}
	}
}
