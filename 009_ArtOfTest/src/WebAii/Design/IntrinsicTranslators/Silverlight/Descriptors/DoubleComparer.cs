using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Design.Extensibility;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors
{
   /// <summary>
   /// Compares two numbers as doubles under the comparisons of IntegerComparer (Equal, NotEqual,
   /// GreaterThan, ...); the generated code is IntegerComparer's CompareUtils.NumberCompare call,
   /// which takes the double overload for double values.
   /// </summary>
   [Serializable]
   [DataContract(Namespace = "http://schemas.example/WebAiiDesignCanvas/2.0.0")]
   public class DoubleComparer : VerificationComparer
   {
      public static readonly string Equal = IntegerComparer.Equal;
      public static readonly string NotEqual = IntegerComparer.NotEqual;
      public static readonly string LessThan = IntegerComparer.LessThan;
      public static readonly string LessThanOrEqual = IntegerComparer.LessThanOrEqual;
      public static readonly string GreaterThan = IntegerComparer.GreaterThan;
      public static readonly string GreaterThanOrEqual = IntegerComparer.GreaterThanOrEqual;

      private static readonly DoubleComparer s_instance = new DoubleComparer();

      private DoubleComparer()
      {
      }

      public static DoubleComparer Instance
      {
         get { return s_instance; }
      }

      public override bool Compare(object left, string comparison, object right)
      {
         if (!CompareOptions.Contains(comparison))
         {
            throw new ArgumentException(string.Format("Invalid comparison '{0}'", comparison), "comparison");
         }
         return CompareUtils.NumberCompare(Convert.ToDouble(left), Convert.ToDouble(right), IntegerComparer.ToNumberCompareType(comparison));
      }

      public override IList<string> CompareOptions
      {
         get { return IntegerComparer.Instance.CompareOptions; }
      }

      public override void ToCode(XamlVerificationDescriptor desc, string propertyName, string comparison, CodeExpression valueExpr)
      {
         IntegerComparer.Instance.ToCode(desc, propertyName, comparison, valueExpr);
      }
   }
}
