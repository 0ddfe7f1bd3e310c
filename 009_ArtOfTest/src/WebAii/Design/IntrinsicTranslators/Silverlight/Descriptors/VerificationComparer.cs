/*
 * Defines the comparer contract and two singleton comparers, one for integers and one for strings.
 * Each comparer accepts a fixed set of comparison strings, exposed through CompareOptions and
 * rebuilt after deserialization. Compare evaluates a comparison on live values. ToCode emits the
 * same comparison as CodeDOM. Verification steps emit an Assert call with a failure message, and
 * wait steps emit a WaitFor call with a lambda. Both comparers map the option strings to
 * CompareUtils enum values and call CompareUtils, both directly at run time and by reference in
 * the generated code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.CodeDom;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using System.Reflection;
using System.Globalization;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors
{
   #region VerificationComparer (base class)
   /// <summary>
   /// Every comparer implements three members. CompareOptions lists the accepted comparison
   /// strings, and Compare and ToCode each take one of them.
   /// </summary>
   [Serializable]
   [DataContract(Namespace = "http://schemas.example/WebAiiDesignCanvas/2.0.0")]
   public abstract class VerificationComparer
   {
      public abstract bool Compare(object left, string comparison, object right);
      public abstract IList<string> CompareOptions { get; }
      public abstract void ToCode(XamlVerificationDescriptor desc, string propertyName, string comparison, CodeExpression valueExpr);
   }
   #endregion
   #region IntegerComparer
   /// <summary>
   /// The constructor is private, so Instance is the only way to obtain this comparer. Its six
   /// options map one-to-one onto NumberCompareType values.
   /// </summary>
   [Serializable]
   [DataContract(Namespace = "http://schemas.example/WebAiiDesignCanvas/2.0.0")]
   public class IntegerComparer : VerificationComparer
   {
      #region Public Static Fields
      public static readonly string Equal = "Equal";
      public static readonly string NotEqual = "NotEqual";
      public static readonly string LessThan = "LessThan";
      public static readonly string LessThanOrEqual = "LessThanOrEqual";
      public static readonly string GreaterThan = "GreaterThan";
      public static readonly string GreaterThanOrEqual = "GreaterThanOrEqual"; 
      #endregion
      #region Private Static Fields
      private static readonly IntegerComparer s_instance = new IntegerComparer(); 
      #endregion
      #region Private Fields
      /// <summary>
      /// Read-only list used to validate comparison strings and returned by CompareOptions. The
      /// constructor and the deserialization hook both fill it through Initialize.
      /// </summary>
      private IList<string> _compareOptions;
      #endregion
      #region Constructors
      private IntegerComparer()
      {
         Initialize();
      }
      #endregion
      #region OnDeserialized
      /// <summary>
      /// Deserialization skips the constructor, so this restores the options list that Compare and
      /// ToCode check.
      /// </summary>
      [OnDeserialized]
      private void OnDeserialized(StreamingContext sc)
      {
         Initialize();        
      } 
      #endregion
      #region Initialize
      /// <summary>
      /// The order added here is the order CompareOptions returns. It differs from the field
      /// declarations, with GreaterThan before LessThan.
      /// </summary>
      private void Initialize()
      {
         List<string> compareOptions = new List<string>();
         compareOptions.Add(Equal);
         compareOptions.Add(NotEqual);
         compareOptions.Add(GreaterThan);
         compareOptions.Add(GreaterThanOrEqual);
         compareOptions.Add(LessThan);
         compareOptions.Add(LessThanOrEqual);
         _compareOptions = compareOptions.AsReadOnly();
      } 
      #endregion
      #region Public Static Properties
      public static IntegerComparer Instance
      {
         get { return s_instance; }
      }  
      #endregion
      #region Compare
      public override bool Compare(object left, string comparison, object right)
      {
         // Validation happens before mapping, so a bad string fails with the list check rather
         // than with the mapping.
         if (!_compareOptions.Contains(comparison))
         {
            throw new ArgumentException(string.Format("Invalid comparison '{0}'", comparison), "comparison");
         }
         NumberCompareType compareType = ToNumberCompareType(comparison);
         return Compare(left, compareType, right);
      } 
      #endregion
      #region Compare
      /// <summary>
      /// Skips string validation. Callers that already hold a NumberCompareType come in here
      /// directly.
      /// </summary>
      public bool Compare(object left, NumberCompareType compareType, object right)
      {
         // Convert.ToInt32 turns null into 0, parses numeric strings, and rounds fractional values
         // to the nearest even number (2.5 becomes 2). A non-numeric string throws
         // FormatException, and a value out of int range throws OverflowException.
         int l = Convert.ToInt32(left);
         int r = Convert.ToInt32(right);

         // Left goes in the first slot, in the same order the generated NumberCompare call uses:
         // live value first, expected value second.
         return CompareUtils.NumberCompare(l, r, compareType);
      } 
      #endregion
      #region ToNumberCompareType
      /// <summary>
      /// The string "Equal" maps to the enum member Equals. Any string outside the six options
      /// throws ArgumentException.
      /// </summary>
      public static NumberCompareType ToNumberCompareType(string comparison)
      {
         if (comparison == Equal)
         {
            return NumberCompareType.Equals;
         }
         else if (comparison == NotEqual)
         {
            return NumberCompareType.NotEqual;
         }
         else if (comparison == GreaterThan)
         {
            return NumberCompareType.GreaterThan;
         }
         else if (comparison == GreaterThanOrEqual)
         {
            return NumberCompareType.GreaterThanOrEqual;
         }
         else if (comparison == LessThan)
         {
            return NumberCompareType.LessThan;
         }
         else if (comparison == LessThanOrEqual)
         {
            return NumberCompareType.LessThanOrEqual;
         }
         else
         {
            throw new ArgumentException(string.Format("Invalid comparison '{0}'", comparison), "comparison");
         }
      } 
      #endregion
      #region ToIntegerComparerValue
      /// <summary>
      /// Inverse of ToNumberCompareType. An enum value outside the six handled cases, such as a
      /// cast integer, throws.
      /// </summary>
      public static string ToIntegerComparerValue(NumberCompareType compareType)
      {
         switch (compareType)
         {
            case NumberCompareType.Equals:
               return Equal;
            case NumberCompareType.GreaterThan:
               return GreaterThan;
            case NumberCompareType.GreaterThanOrEqual:
               return GreaterThanOrEqual;
            case NumberCompareType.LessThan:
               return LessThan;
            case NumberCompareType.LessThanOrEqual:
               return LessThanOrEqual;
            case NumberCompareType.NotEqual:
               return NotEqual;
            default:
               throw new ArgumentException(string.Format("Invalid compare type '{0}'.", compareType));
         }
      } 
      #endregion
      #region CompareOptions

      public override IList<string> CompareOptions
      {
         get { return _compareOptions; }
      }
      #endregion

      #region GeneratePropertyReferenceDelegate
      /// <summary>
      /// Returns a closure over propertyName, so one generator yields "target.Name" for the element
      /// reference in verification and "x.Name" for the lambda variable in wait steps.
      /// </summary>
      private GenerateLiveValueExpressionDelegate GeneratePropertyReferenceDelegate(string propertyName)
      {
         GenerateLiveValueExpressionDelegate genLiveValueDelegate =
            delegate(CodeExpression target)
            {
               return new CodePropertyReferenceExpression(target, propertyName);
            };
         return genLiveValueDelegate;
      } 
      #endregion
      #region ToCode (string)
      /// <summary>
      /// Validates the string and then converts it. The call passes through the property-name
      /// overload and reaches the delegate-based worker.
      /// </summary>
      public override void ToCode(XamlVerificationDescriptor desc, string propertyName, string comparison, CodeExpression valueExpr)
      {
         if (!_compareOptions.Contains(comparison))
         {
            throw new ArgumentException(string.Format("Invalid comparison '{0}'", comparison), "comparison");
         }

         NumberCompareType compareType = ToNumberCompareType(comparison);
         ToCode(desc, propertyName, compareType, valueExpr);
      } 
      #endregion
      #region ToCode (propertyName)
      /// <summary>
      /// Only propertyName is checked here. A null desc or valueExpr passes through to the worker,
      /// which dereferences desc.
      /// </summary>
      public void ToCode(XamlVerificationDescriptor desc, string propertyName, NumberCompareType compareType, CodeExpression valueExpr)
      {
         if (propertyName == null)
         {
            throw new ArgumentNullException("propertyName");
         }
         GenerateLiveValueExpressionDelegate genLiveValueDelegate = GeneratePropertyReferenceDelegate(propertyName);
         ToCode(desc, genLiveValueDelegate, compareType, valueExpr);
      } 
      #endregion
      #region ToCode (delegate)
      /// <summary>
      /// For callers that supply their own live-value generator, such as a property path or method
      /// call, this overload checks desc and valueExpr before the worker runs.
      /// </summary>
      public void ToCode(XamlVerificationDescriptor desc, GenerateLiveValueExpressionDelegate genLiveValueDelegate, string comparison, CodeExpression valueExpr) 
      {
         if (!_compareOptions.Contains(comparison))
         {
            throw new ArgumentException(string.Format("Invalid comparison '{0}'", comparison), "comparison");
         }
         if (desc == null)
         {
            throw new ArgumentNullException("desc");
         }
         if (valueExpr == null)
         {
            throw new ArgumentNullException("valueExpr");
         }
         NumberCompareType compareType = ToNumberCompareType(comparison);
         ToCode(desc, genLiveValueDelegate, compareType, valueExpr);
      } 
      #endregion
      #region GenerateLiveValueExpressionDelegate
      /// <summary>
      /// Generate the live value expression given the target expression
      /// </summary>
      /// <param name="target">Target expression is a CodeExpression that represents the element reference</param>
      /// <returns>Expression that represents the live value.</returns>
      public delegate CodeExpression GenerateLiveValueExpressionDelegate(CodeExpression target);

      #endregion
      #region ToCode (delegate)
      /// <summary>
      /// Shared worker for every ToCode overload. The comparison is emitted as a call to
      /// CompareUtils.NumberCompare and is not evaluated here.
      /// </summary>
      public void ToCode(XamlVerificationDescriptor desc, GenerateLiveValueExpressionDelegate genLiveValueDelegate, NumberCompareType compareType, CodeExpression valueExpr)
      {
         CodeExpression targetExpr = desc.CreateElementReference(desc.PrimaryTargetKey);
         
         // Emitted as a static field reference built from the enum name, for example
         // NumberCompareType.GreaterThanOrEqual. This relies on ToString returning the member
         // name.
         CodeExpression compareTypeExpr = new CodeFieldReferenceExpression(
            new CodeTypeReferenceExpression(typeof(NumberCompareType)), compareType.ToString());
         if (desc.StepType == AutomationDescriptorType.Verification)
         {
            // The delegate is applied to the element reference, so the assertion reads the
            // property from the element itself.
            CodeExpression liveValueExpr = genLiveValueDelegate(targetExpr);
            
            CodeMethodReferenceExpression assertIsTrueExpr = new CodeMethodReferenceExpression(
                new CodeVariableReferenceExpression("Assert"), "IsTrue");

            // The generated test evaluates NumberCompare(live, expected, type), and the
            // Assert.IsTrue call emitted below fails it when this is false.
            CodeExpression compareOpExpr = new CodeMethodInvokeExpression(
                   new CodeTypeReferenceExpression(typeof(CompareUtils)), "NumberCompare",
                   new CodeExpression[] { liveValueExpr, valueExpr, compareTypeExpr });

            // The default message shows the live value when the generated test runs.
            CodeExpression logMsgExpr = new CodeMethodInvokeExpression(
               new CodeTypeReferenceExpression(typeof(string)), "Format",
               new CodeExpression[] 
               {
                  new CodePrimitiveExpression(desc.CustomOrFriendlyDescription + " failed.  Actual value '{0}'"), 
                  liveValueExpr 
               });

            // A non-empty custom message replaces the default, including its actual-value text.
            if (!string.IsNullOrEmpty(desc.OwnerStep.AutoStep.LogMessageOnFailure))
            {
               logMsgExpr = new CodePrimitiveExpression(desc.OwnerStep.AutoStep.LogMessageOnFailure);
            }

            CodeMethodInvokeExpression isTrueInvokeExpr = new CodeMethodInvokeExpression(
               assertIsTrueExpr, new CodeExpression[] { compareOpExpr, logMsgExpr });

            desc.TestMethod.Statements.Add(isTrueInvokeExpr);
         }
         else if (desc.StepType == AutomationDescriptorType.Wait)
         {
            // In wait steps, the delegate is applied to the lambda parameter instead of the
            // element reference, so the property is read again on each evaluation of the lambda.
            CodeVariableReferenceExpression lambdaVarRef = desc.GenerateLambdaVariableRef();
            CodeExpression lambdaLiveValue = genLiveValueDelegate(lambdaVarRef);
           
            CodeExpression compareOpExpr = new CodeMethodInvokeExpression(
                   new CodeTypeReferenceExpression(typeof(CompareUtils)), "NumberCompare",
                   new CodeExpression[] { lambdaLiveValue, valueExpr, compareTypeExpr });

            // The lambda body is the bare NumberCompare call, with no inversion needed because
            // every numeric option is expressed directly.
            CodeSnippetExpression lambdaExpr = desc.GenerateLambdaExpression(lambdaVarRef, compareOpExpr, true);

            // The last argument is false because the lambda result is used as is. StringComparer
            // passes its invert flag in this slot.
            CodeExpression waitForStatement = desc.GenerateWaitFor(targetExpr, lambdaExpr, new CodePrimitiveExpression(false));

            desc.TestMethod.Statements.Add(waitForStatement);
         }
      } 
      #endregion
   } 
   #endregion
   #region StringComparer
   /// <summary>
   /// The constructor is private, so Instance is the only way to obtain this comparer. Each of its
   /// ten options is one of five base comparisons, either plain or negated.
   /// </summary>
   [Serializable]
   [DataContract(Namespace = "http://schemas.example/WebAiiDesignCanvas/2.0.0")]

   public class StringComparer : VerificationComparer
   {
      /// <summary>
      /// Used by Compare to turn CRLF line endings into LF before comparing.
      /// </summary>
      private const string CRLF = "\r\n";
      private const string LF = "\n";
      #region Public Static Fields
      public static readonly string Equal = "Equal";
      public static readonly string NotEqual = "NotEqual";
      public static readonly string Same = "Same";
      public static readonly string NotSame = "NotSame";
      public static readonly string Contains = "Contains";
      public static readonly string NotContains = "NotContains";
      public static readonly string StartsWith = "StartsWith";
      public static readonly string NotStartsWith = "NotStartsWith";
      public static readonly string EndsWith = "EndsWith";
      public static readonly string NotEndsWith = "NotEndsWith"; 
      #endregion
      #region Private Static Fields
      /// <summary>
      /// Created once during type initialization and shared by every caller through Instance.
      /// </summary>
      private static readonly StringComparer s_instance = new StringComparer(); 
      #endregion
      #region Private Fields
      private IList<string> _compareOptions;
      #endregion
      #region Constructors
      private StringComparer()
      {
         Initialize();
      }
      #endregion
      #region OnDeserializing
      /// <summary>
      /// This hook runs as deserialization begins, and rebuilds the options list because the
      /// constructor is skipped.
      /// </summary>
      [OnDeserializing]
      private void OnDeserializing(StreamingContext sc)
      {
         Initialize();
      } 
      #endregion
      #region Initialize
      /// <summary>
      /// The options are added in plain and negated pairs, and CompareOptions returns them in this
      /// order.
      /// </summary>
      private void Initialize()
      {
         List<string> compareOptions = new List<string>();
         compareOptions.Add(Equal);
         compareOptions.Add(NotEqual);
         compareOptions.Add(Same);
         compareOptions.Add(NotSame);
         compareOptions.Add(Contains);
         compareOptions.Add(NotContains);
         compareOptions.Add(StartsWith);
         compareOptions.Add(NotStartsWith);
         compareOptions.Add(EndsWith);
         compareOptions.Add(NotEndsWith);
         _compareOptions = compareOptions.AsReadOnly();
      } 
      #endregion
      #region Public Static Properties
      public static StringComparer Instance
      {
         get { return s_instance; }
      }
      #endregion
      #region ToStringCompareType
      /// <summary>
      /// Splits an option into its base comparison and an invert flag. Every "Not" option returns
      /// the same type as its plain partner, with invert set to true.
      /// </summary>
      internal static StringCompareType ToStringCompareType(string comparison, out bool invert)
      {
         if (comparison == Equal)
         {
            invert = false;
            return StringCompareType.Exact;
         }
         else if (comparison == NotEqual)
         {
            invert = true;
            return StringCompareType.Exact;
         }
         else if (comparison == Same)
         {
            invert = false;
            return StringCompareType.Same;
         }
         else if (comparison == NotSame)
         {
            invert = true;
            return StringCompareType.Same;
         }
         else if (comparison == Contains)
         {
            invert = false;
            return StringCompareType.Contains;
         }
         else if (comparison == NotContains)
         {
            invert = true;
            return StringCompareType.Contains;
         }
         else if (comparison == StartsWith)
         {
            invert = false;
            return StringCompareType.StartsWith;
         }
         else if (comparison == NotStartsWith)
         {
            invert = true;
            return StringCompareType.StartsWith;
         }
         else if (comparison == EndsWith)
         {
            invert = false;
            return StringCompareType.EndsWith;
         }
         else if (comparison == NotEndsWith)
         {
            invert = true;
            return StringCompareType.EndsWith;
         }
         else
         {
            throw new ArgumentException(string.Format("Invalid comparison '{0}'", comparison), "comparison");
         }
      } 
      #endregion

      #region Compare
      public override bool Compare(object left, string comparison, object right)
      {
         // A null left value is treated as an empty string, so null Equal "" gives true.
         if (left == null)
         {
            left = string.Empty;
         }
         // Without this check, a null comparison would fail the Contains check below as an
         // ArgumentException. This gives it an ArgumentNullException instead.
         if (comparison == null)
         {
            throw new ArgumentNullException("comparison");
         }
         if (!_compareOptions.Contains(comparison))
         {
            throw new ArgumentException(string.Format("Invalid comparison '{0}'", comparison), "comparison");
         }
         if (right == null)
         {
            right = string.Empty;
         }
         // Line endings are normalized, so "a\r\nb" and "a\nb" count as Equal. Non-string values
         // are compared through ToString.
         string l = left.ToString().Replace(CRLF, LF);
         string r = right.ToString().Replace(CRLF, LF);

         bool invert;
         StringCompareType compareType = ToStringCompareType(comparison, out invert);
         // The result is the StringCompare result XOR invert. Tracing NotContains with "abc" and
         // "b": Contains gives true, true == true gives true, and true == false gives false.
         return (CompareUtils.StringCompare(l, r, compareType) == invert) == false;
      } 
      #endregion

      #region CompareOptions
      public override IList<string> CompareOptions
      {
         get { return _compareOptions; }
      }
      #endregion

      #region ToCode
      public override void ToCode(
         XamlVerificationDescriptor desc, string propertyName,
         string comparison, CodeExpression valueExpr)
      {
         // The checks run in the order desc, propertyName, comparison, option validity and
         // valueExpr, and each fails before any code is emitted.
         if (desc == null)
         {
            throw new ArgumentNullException("desc");
         }
         if (propertyName == null)
         {
            throw new ArgumentNullException("propertyName");
         }
         if (comparison == null)
         {
            throw new ArgumentNullException("comparison");
         }
         if (!_compareOptions.Contains(comparison))
         {
            throw new ArgumentException(string.Format("Invalid comparison '{0}'", comparison), "comparison");
         }
         if (valueExpr == null)
         {
            throw new ArgumentNullException("valueExpr");
         }
         CodeExpression targetExpr = desc.CreateElementReference(desc.PrimaryTargetKey);
         CodeMethodReferenceExpression compareStringRef = new CodeMethodReferenceExpression(
                new CodeTypeReferenceExpression(typeof(CompareUtils)), "StringCompare");
         bool invert;
         // The invert flag is used differently in the two branches. Verification folds it into the
         // asserted expression, while a wait step passes it to WaitFor.
         StringCompareType compareType = ToStringCompareType(comparison, out invert);
         // Emitted as a reference to the enum member by name, for example
         // StringCompareType.Contains.
         CodeFieldReferenceExpression compareTypeExpr = new CodeFieldReferenceExpression(
            new CodeTypeReferenceExpression(typeof(StringCompareType)), compareType.ToString());
         if (desc.StepType == AutomationDescriptorType.Verification)
         {
            CodeExpression actualValueExpr;
            PropertyInfo propInfo = desc.ElementDescriptors[desc.PrimaryTargetKey].HtmlControlType.GetProperty(propertyName);
            // The type lookup checks the primary target's control type. When the type has no
            // property with that name, the generated code asks the element for an
            // AutomationProperty of that name, typed as string, and casts the result to string.
            if (propInfo == null)
            {
               CodeObjectCreateExpression newPropertyExpr = new CodeObjectCreateExpression(
                 typeof(ArtOfTest.WebAii.Silverlight.AutomationProperty),
                 new CodeExpression[] { new CodePrimitiveExpression(propertyName), new CodeTypeOfExpression(typeof(string)) });
               actualValueExpr = new CodeCastExpression(typeof(string),
                  (CodeExpression) new CodeMethodInvokeExpression(targetExpr, "GetProperty", new CodeExpression[] {newPropertyExpr}));
            }
            else if (propInfo.PropertyType == typeof(string))
            {
               // A string property is read directly, with no conversion.
               actualValueExpr = new CodePropertyReferenceExpression(targetExpr, propertyName);
            }
            else
            {
               // Any other property type is compared through its ToString result in the generated
               // code.
               actualValueExpr = new CodeMethodInvokeExpression(new CodePropertyReferenceExpression(targetExpr, propertyName), "ToString");
            }

            // Create the comparison expression
            CodeBinaryOperatorExpression compareOpExpr =
               new CodeBinaryOperatorExpression(
                  new CodeMethodInvokeExpression(compareStringRef,
                   actualValueExpr, valueExpr, compareTypeExpr),
                   CodeBinaryOperatorType.ValueEquality, new CodePrimitiveExpression(invert));

            // generate the log message string (either a format on the default message, or the logMsgOnFailure string)
            CodeExpression logMsgExpr = new CodeMethodInvokeExpression(
               new CodeTypeReferenceExpression(typeof(string)), "Format", 
               new CodeExpression[] 
               { 
                  new CodePrimitiveExpression(desc.CustomOrFriendlyDescription + " failed.  Actual value '{0}'"), 
                  actualValueExpr 
               });

            // A non-empty custom failure message replaces the formatted default.
            if (!string.IsNullOrEmpty(desc.OwnerStep.AutoStep.LogMessageOnFailure))
            {
               logMsgExpr = new CodePrimitiveExpression(desc.OwnerStep.AutoStep.LogMessageOnFailure);
            }

            // The emitted assertion is Assert.IsFalse(StringCompare(...) == invert). For Equal it
            // passes when the compare is true, and for NotEqual it passes when the compare is
            // false.
            CodeMethodInvokeExpression assertIsFalseExpr = 
               new CodeMethodInvokeExpression(new CodeVariableReferenceExpression("Assert"), 
               "IsFalse", new CodeExpression[] {compareOpExpr, logMsgExpr});

            desc.TestMethod.Statements.Add(assertIsFalseExpr);
         }
         else if (desc.StepType == AutomationDescriptorType.Wait)
         {
            CodeVariableReferenceExpression lambdaVarRef = desc.GenerateLambdaVariableRef();
            
            CodeExpression actualValueExpr;
            // As in verification, a property name the element type lacks (a path such as
            // Items.Count) is read through a string-typed AutomationProperty lookup.
            PropertyInfo propInfo = desc.ElementDescriptors[desc.PrimaryTargetKey].HtmlControlType.GetProperty(propertyName);
            // The same three cases apply as in verification, but rooted at the lambda parameter,
            // so the value is read again on each evaluation of the lambda.
            if (propInfo == null)
            {
               actualValueExpr = new CodeCastExpression(typeof(string), (CodeExpression) new CodeMethodInvokeExpression(lambdaVarRef, "GetProperty",
                 new CodeObjectCreateExpression(typeof(ArtOfTest.WebAii.Silverlight.AutomationProperty), new CodePrimitiveExpression(propertyName), new CodeTypeOfExpression(typeof(string)))));
            }
            else if (propInfo.PropertyType == typeof(string))
            {
               actualValueExpr = new CodePropertyReferenceExpression(lambdaVarRef, propertyName);
            }
            else
            {
               actualValueExpr = new CodeMethodInvokeExpression(
                  new CodePropertyReferenceExpression(lambdaVarRef, propertyName), "ToString");
            }

            // In wait steps the lambda returns the raw StringCompare result, without the "==
            // invert" wrapper used in verification.
            CodeMethodInvokeExpression compareOpExpr = new CodeMethodInvokeExpression(compareStringRef, actualValueExpr, valueExpr, compareTypeExpr);
            CodeSnippetExpression lambdaExpr = desc.GenerateLambdaExpression(lambdaVarRef, compareOpExpr, true);
            // The invert flag goes to WaitFor as its last argument. Here it carries the negation
            // for the "Not" options.
            CodeExpression waitForStatement = desc.GenerateWaitFor(targetExpr, lambdaExpr, new CodePrimitiveExpression(invert));
            desc.TestMethod.Statements.Add(waitForStatement);
         }
      }
      #endregion
   } 
   #endregion
}
