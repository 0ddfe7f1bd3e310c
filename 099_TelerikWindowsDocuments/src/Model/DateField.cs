/*
 * Defines a DATE field whose result is the current local date and time, formatted with the
 * inherited DateTimeFormatting. It also carries an optional calendar type that travels through
 * field-code switches. Parsing a code expression sets CalendarType from the \s or \h switch, and
 * BuildCodeOverride writes the matching switch back.
 */
using System;
using System.Runtime.CompilerServices;
using Telerik.Windows.Documents.Model.Fields.CodeExpressions;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Documents.Model
{
	public class DateField : CodeBasedField
	{
		public static readonly string FieldType = "DATE";

		private static readonly string HijriLunearCalendarSwitch = "\\h";

		private static readonly string SakaEraCalendarSwitch = "\\s";

		/// <summary>
		/// Null means no calendar switch is written when the code is built.
		/// </summary>
		private CalendarTypes? calendarType;

		public override string FieldTypeName
		{
			get
			{
				return FieldType;
			}
		}

		[XamlSerializable(null)]
		public CalendarTypes? CalendarType
		{
			get
			{
				return calendarType;
			}
			set
			{
				// Only a real change calls InvalidateCode, so assigning the same value does not
				// trigger a rebuild of the code.
				if (calendarType != value)
				{
					calendarType = value;
					InvalidateCode();
				}
			}
		}

		public DateField()
		{
		}

		protected override void CopyPropertiesFromCodeExpression(FieldCodeExpression fieldCodeExpression)
		{
			// The Saka-era switch is checked first, so a code containing both \s and \h yields
			// SakaEra; when neither switch is present, the current CalendarType is left as it was.
			if (fieldCodeExpression.ContainsSwitch(SakaEraCalendarSwitch))
			{
				CalendarType = CalendarTypes.SakaEra;
				return;
			}
			if (fieldCodeExpression.ContainsSwitch(HijriLunearCalendarSwitch))
			{
				CalendarType = CalendarTypes.Lunar;
			}
		}

		protected override void BuildCodeOverride()
		{
			if (!calendarType.HasValue)
			{
				return;
			}
			CalendarTypes? currentCalendarType = calendarType;
			if (currentCalendarType.HasValue)
			{
				switch (currentCalendarType.GetValueOrDefault())
				{
					case CalendarTypes.SakaEra:
					{
						base.CodeBuilder.AddSwitch(SakaEraCalendarSwitch);
						return;
					}
					case CalendarTypes.Lunar:
					{
						base.CodeBuilder.AddSwitch(HijriLunearCalendarSwitch);
						break;
					}
				}
			}
		}

		public override void CopyPropertiesFrom(Field fromField)
		{
			base.CopyPropertiesFrom(fromField);
			DateField dateField = (DateField)fromField;
			this.CalendarType = dateField.CalendarType;
		}

		protected override DocumentFragment GetResultFragment()
		{
			// DateTime.Now is read at every evaluation, so each update shows the moment it ran.
			string shortDateString = DateTime.Now.ToString(base.DateTimeFormatting);
			return this.CreateFragmentFromText(shortDateString);
		}

		public override Field CreateInstance()
		{
			return new DateField();
		}
	}
}
