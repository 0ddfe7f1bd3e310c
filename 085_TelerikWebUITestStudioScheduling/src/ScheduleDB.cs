/*
 * Holds one schedule's settings as a plain data object: a Guid key, a run time, recurrence values
 * and a link to a RunDB object. Each private field is exposed through a matching virtual get/set
 * property that reads or writes it directly, with no validation, defaults or side effects. Because
 * nothing is computed, any value a caller sets is returned unchanged. Relationships between the
 * fields are not checked anywhere in the class.
 */
using System;
using Telerik.OpenAccess;
using Telerik.OpenAccess.Metadata;
namespace Telerik.WebUITestStudio.Scheduling.Data
{
   public class ScheduleDB
   {
      /// <summary>
      /// The class never generates or assigns an ID itself; the field keeps the type default until
      /// a caller sets it.
      /// </summary>
      private System.Guid iD;
      private bool isRecurring;
      private System.DateTime timeToRun;
      private int interval;
      /// <summary>
      /// Stored as a raw short, so any bit pattern, including negative values, is accepted as
      /// given; checking it is left to callers.
      /// </summary>
      private short daysOfWeekMask;
      private System.DayOfWeek firstDayOfWeek;
      private short frequency;
      /// <summary>
      /// These nullable fields start as null and stay null until set, so readers must handle the
      /// case where no value is present.
      /// </summary>
      private Nullable<int> maxOccurrences;
      private Nullable<int> monthOfYear;
      private Nullable<int> dayOfMonth;
      private Nullable<int> dayOrdinal;
      private Nullable<System.DateTime> recursUntil;
      /// <summary>
      /// A single reference to another object; assigning it does not update that object or keep any
      /// link back to this schedule.
      /// </summary>
      private RunDB runDB;
      /// <summary>
      /// Every property is virtual, so a derived type can override any getter or setter without
      /// changing this class.
      /// </summary>
      public virtual System.Guid ID
      {
         get
         {
            return this.iD;
         }
         set
         {
            this.iD = value;
         }
      }

      public virtual bool IsRecurring
      {
         get
         {
            return this.isRecurring;
         }
         set
         {
            this.isRecurring = value;
         }
      }

      public virtual System.DateTime TimeToRun
      {
         get
         {
            return this.timeToRun;
         }
         set
         {
            this.timeToRun = value;
         }
      }

      public virtual int Interval
      {
         get
         {
            return this.interval;
         }
         set
         {
            this.interval = value;
         }
      }

      public virtual short DaysOfWeekMask
      {
         get
         {
            return this.daysOfWeekMask;
         }
         set
         {
            this.daysOfWeekMask = value;
         }
      }

      public virtual System.DayOfWeek FirstDayOfWeek
      {
         get
         {
            return this.firstDayOfWeek;
         }
         set
         {
            this.firstDayOfWeek = value;
         }
      }

      public virtual short Frequency
      {
         get
         {
            return this.frequency;
         }
         set
         {
            this.frequency = value;
         }
      }

      public virtual System.Nullable<System.Int32> MaxOccurrences
      {
         get
         {
            return this.maxOccurrences;
         }
         set
         {
            this.maxOccurrences = value;
         }
      }

      public virtual System.Nullable<System.Int32> MonthOfYear
      {
         get
         {
            return this.monthOfYear;
         }
         set
         {
            this.monthOfYear = value;
         }
      }

      public virtual System.Nullable<System.Int32> DayOfMonth
      {
         get
         {
            return this.dayOfMonth;
         }
         set
         {
            this.dayOfMonth = value;
         }
      }

      public virtual System.Nullable<System.Int32> DayOrdinal
      {
         get
         {
            return this.dayOrdinal;
         }
         set
         {
            this.dayOrdinal = value;
         }
      }

      public virtual System.Nullable<System.DateTime> RecursUntil
      {
         get
         {
            return this.recursUntil;
         }
         set
         {
            this.recursUntil = value;
         }
      }

      /// <summary>
      /// The property shares its name with its type RunDB, which C# allows.
      /// </summary>
      public virtual RunDB RunDB
      {
         get
         {
            return this.runDB;
         }
         set
         {
            this.runDB = value;
         }
      }
   }
}
