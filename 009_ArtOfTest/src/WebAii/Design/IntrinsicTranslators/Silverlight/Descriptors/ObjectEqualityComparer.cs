/*
 * Holds a singleton comparer that decides whether two objects are equal or not equal, both at run
 * time and as generated test code. Compare checks the comparison string against a read-only
 * options list and then uses the left object's Equals. ToCode turns the same choice into CodeDOM
 * statements appended to the descriptor's test method. A verification step becomes an
 * Assert.AreEqual or AreNotEqual call. A wait step becomes a WaitFor call whose lambda repeats
 * Compare's null handling. The options list is built in the constructor and rebuilt after
 * deserialization, because Compare depends on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.CodeDom;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using System.Globalization;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors
{
   /// <summary>
   /// The constructor is private, so callers reach the comparer through Instance, and it accepts
   /// only the two comparison strings declared below.
   /// </summary>
   [Serializable]
   [DataContract(Namespace = "http://schemas.example/WebAiiDesignCanvas/2.0.0")]
   public class ObjectEqualityComparer : VerificationComparer
   {
      #region Public Static Fields
      public static readonly string Equal = "Equal";
      public static readonly string NotEqual = "NotEqual"; 
      #endregion
      #region Private Static Fields
      private static readonly ObjectEqualityComparer s_instance = new ObjectEqualityComparer();
      #endregion
      #region Public Static Properties
      public static ObjectEqualityComparer Instance
      {
         get { return s_instance; }
      }
      #endregion
      #region Private Fields
      /// <summary>
      /// Read-only view that Compare checks comparison strings against and that CompareOptions
      /// returns, so callers cannot add options through it.
      /// </summary>
      private IList<string> _compareOptions;
      #endregion
      #region Constructors
      private ObjectEqualityComparer()
      {
         List<string> compareOptions = new List<string>();
         compareOptions.Add(Equal);
         compareOptions.Add(NotEqual);
         _compareOptions = compareOptions.AsReadOnly();
      }
      #endregion
      #region OnDeserialized
      /// <summary>
      /// Data contract deserialization does not run the constructor, so without this the list stays
      /// null and every Compare call fails at Contains; this rebuilds it with the same two entries.
      /// </summary>
      [OnDeserialized]
      private void OnDeserialized(StreamingContext sc)
      {
         List<string> compareOptions = new List<string>();
         compareOptions.Add(Equal);
         compareOptions.Add(NotEqual);
         _compareOptions = compareOptions.AsReadOnly();
      }
      #endregion
      #region Compare
      public override bool Compare(object left, string comparison, object right)
      {
         // An unknown or null comparison string is not in the list and becomes an
         // ArgumentException before any value is examined.
         if (!_compareOptions.Contains(comparison))
         {
            throw new ArgumentException(string.Format("Invalid comparison '{0}'", comparison), "comparison");
         }

         if (comparison == Equal)
         {
            // Equals cannot be called on a null left value, so null equals only null: null vs null
            // gives true, and null vs 5 gives false.
            if (left == null)
            {
               return right == null;
            }
            // The left object's own Equals decides, so types matter: a boxed int 5 against a boxed
            // long 5 gives false.
            return left.Equals(right);
         }
         else if (comparison == NotEqual)
         {
            if (left == null)
            {
               return right != null;
            }
            return !left.Equals(right);
         }
         // Reached only if the options list holds a string that neither branch handles.
         throw new InvalidOperationException();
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
         XamlVerificationDescriptor desc, 
         string propertyName,
         string comparison, 
         CodeExpression valueExpr)
      {
         // A single element reference serves as the property owner in verification steps and as
         // the WaitFor target in wait steps.
         CodeExpression targetExpr = desc.CreateElementReference(desc.PrimaryTargetKey);
         if (desc.StepType == AutomationDescriptorType.Verification)
         {
            CodeExpression liveValueExpr = new CodePropertyReferenceExpression(targetExpr, propertyName);
            // Property verification descriptors may rewrite the live value expression before it is
            // asserted or logged.
            PropertyVerificationDescriptor propDescriptor = desc as PropertyVerificationDescriptor;
            if (propDescriptor != null)
            {
               liveValueExpr = propDescriptor.MangleLiveValueCode(liveValueExpr);
            }
            
            CodeMethodReferenceExpression methodRef;
            // The expected value goes first and the live value second in the emitted Assert call.
            if(comparison == Equal) 
            {
                methodRef = new CodeMethodReferenceExpression(
               new CodeVariableReferenceExpression("Assert"), "AreEqual");
            }
            else if(comparison == NotEqual)
            {
                methodRef = new CodeMethodReferenceExpression(
               new CodeVariableReferenceExpression("Assert"), "AreNotEqual");
            }
            else
            {
               // An unmatched comparison does not throw here: a comment is written into the
               // generated test and no assertion is emitted.
               desc.TestMethod.Statements.Add(new CodeCommentStatement(
                  string.Format("Invalid comparison '{0}' for ObjectEqualityComparer", comparison )));
               return;
            }


            // Default failure text embeds the live value, for example "<description> failed.
            // Actual value '{0}'" filled in when the generated test runs.
            CodeExpression msg = new CodeMethodInvokeExpression(
               new CodeTypeReferenceExpression(typeof(string)), "Format", 
               new CodeExpression[] 
               { 
                  new CodePrimitiveExpression(desc.CustomOrFriendlyDescription + " failed.  Actual value '{0}'"), 
                  liveValueExpr 
               });

            // A non-empty custom failure message replaces the formatted default completely and is
            // emitted as a plain literal.
            if (!string.IsNullOrEmpty(desc.OwnerStep.AutoStep.LogMessageOnFailure))
            {
               msg = new CodePrimitiveExpression(desc.OwnerStep.AutoStep.LogMessageOnFailure);
            }

            CodeMethodInvokeExpression expr =
               new CodeMethodInvokeExpression(
                  methodRef, new CodeExpression[] {valueExpr, liveValueExpr , msg });

            desc.TestMethod.Statements.Add(expr);
         }
         else if (desc.StepType == AutomationDescriptorType.Wait)
         {
            CodeVariableReferenceExpression lambdaVarRef = desc.GenerateLambdaVariableRef();
            CodeExpression prop = new CodePropertyReferenceExpression(lambdaVarRef, propertyName);
            PropertyVerificationDescriptor propDescriptor = desc as PropertyVerificationDescriptor;
            if (propDescriptor != null)
            {
               prop = propDescriptor.MangleLiveValueCode(prop);
            }
            // Builds the lambda pieces so that the generated wait repeats Compare. For NotEqual it
            // comes out as "x.P == null ? (value == null) == false : x.P.Equals(value) == false".
            CodeExpression isNullExpr = new CodeBinaryOperatorExpression(
               valueExpr, CodeBinaryOperatorType.ValueEquality, new CodePrimitiveExpression(null)); 
            if(comparison == NotEqual)
            {
               isNullExpr = new CodeBinaryOperatorExpression(isNullExpr, 
                  CodeBinaryOperatorType.ValueEquality, new CodePrimitiveExpression(false));
            }
            CodeExpression equalsExpr = new CodeMethodInvokeExpression(prop, "Equals", new CodeExpression[] {valueExpr});
            if (comparison == NotEqual)
            {
               equalsExpr = new CodeBinaryOperatorExpression(equalsExpr,
                  CodeBinaryOperatorType.ValueEquality, new CodePrimitiveExpression(false));
            }
            // The ternary tests the live property for null first, so Equals is never called on a
            // null property value.
            CodeSnippetExpression lambdaExpr = desc.GenerateTernaryExpression(
               new CodeBinaryOperatorExpression(prop, CodeBinaryOperatorType.ValueEquality, new CodePrimitiveExpression(null)),
               isNullExpr, equalsExpr);
            // The last argument is the slot that StringComparer fills with its invert flag. It is
            // false here because NotEqual is already folded into the lambda body.
            CodeExpression waitForStatement = desc.GenerateWaitFor(targetExpr, 
               desc.GenerateLambdaExpression(lambdaVarRef, lambdaExpr, true), new CodePrimitiveExpression(false));

            desc.TestMethod.Statements.Add(waitForStatement);
         }
      }
      #endregion   
   }
}
