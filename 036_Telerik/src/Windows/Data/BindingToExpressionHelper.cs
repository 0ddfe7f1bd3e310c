/*
 * Turns a WPF Binding into compiled value getters for a given item type. Member names come from
 * the binding path, and a member-access lambda is built through ExpressionBuilderFactory. That
 * lambda can be compiled into an untyped Func<object, object>, which is then wrapped layer by
 * layer in the binding's converter, string format, TargetNullValue and FallbackValue. Each wrapper
 * replaces the func only when the matching binding setting is present.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Data;
using System.Xml;
using Telerik.Windows.Data.Expressions;

namespace Telerik.Windows.Data
{
    internal static class BindingToExpressionHelper
    {
        /// <summary>
        /// Returns an empty string for a null binding, "." for a binding with no path, and
        /// otherwise the path text.
        /// </summary>
        internal static string ExtractNameFromBinding(Binding binding, Type objectType)
        {            
            if (binding != null)
            {
                if (binding.Path != null && !string.IsNullOrEmpty(binding.Path.Path))
                {
                    string result = binding.Path.Path;
                    // For DataRow, DataRowView and XmlNode items, indexer-style paths are
                    // flattened, so "[Order Date]" becomes "Order Date".
                    if (objectType != null && (typeof(DataRow).IsAssignableFrom(objectType) || typeof(DataRowView).IsAssignableFrom(objectType) || typeof(XmlNode).IsAssignableFrom(objectType)))
                    {
                        result = RemoveBraces(result);
                    }

                    return result;
                }

                return ".";
            }

            return string.Empty;
        }

        /// <summary>
        /// Removes every bracket anywhere in the text, not only at the ends: "a[b]c" gives "abc".
        /// </summary>
        private static string RemoveBraces(string result)
        {
            // Removes square brackets - "[" and "]".
            string withoutOpeningBrackets = result.Replace("[", string.Empty);
            result = withoutOpeningBrackets.Replace("]", string.Empty);
            return result;
        }

        internal static Func<object, object> CreateUntypedMemberAccessFunc(LambdaExpression memberAccessLambda)
        {
            if (memberAccessLambda != null)
            {
                // Takes the item type from the first lambda parameter, so the lambda must have at
                // least one parameter.
                Type itemType = memberAccessLambda.Parameters[0].Type;
                var lambdaExpression = memberAccessLambda.Compile();
                // Closes the generic converter on the item and result types at run time, because
                // the typed delegate's signature is known only from the lambda.
                var method = FuncExtensions.ToUntypedFuncMethod.MakeGenericMethod(itemType, memberAccessLambda.Body.Type);
                return (Func<object, object>)method.Invoke(null, new[] { lambdaExpression });
            }

            return null;
        }

        internal static LambdaExpression CreateMemberAccessLambdaExpression(Binding binding, Type objectType, Type memberType)
        {
            string memberName = ExtractNameFromBinding(binding, objectType);

            // Exceptions thrown by the factory itself are not caught; only an ArgumentException
            // raised while building the lambda turns into a null result.
            var expressionBuilder = ExpressionBuilderFactory.MemberAccess(objectType, memberType, memberName);
            try
            {
                return expressionBuilder.CreateLambdaExpression();
            }
            catch (ArgumentException)
            {
                return null;
            }
        }
        
        internal static LambdaExpression CreateDynamicMemberAccessLambdaExpression(Binding binding, Type objectType, Type memberType)
        {
            string memberName = ExtractNameFromBinding(binding, objectType);
            var expressionBuilder = ExpressionBuilderFactory.MemberAccess(objectType, memberType, memberName);
            try
            {
                return expressionBuilder.CreateLambdaExpression();
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        /// <summary>
        /// Wraps in a fixed order: converter innermost, then string format, then TargetNullValue,
        /// with FallbackValue outermost. This means the fallback also covers exceptions thrown by
        /// the converter or the formatter. A null binding returns func unchanged.
        /// </summary>
        internal static Func<object, object> ApplyBindingConverterAndStringFormat(Binding binding, string stringFormat, Func<object, object> func)
        {
            if (binding != null)
            {
                func = ApplyBindingConverter(binding, func);

                var culture = binding.ConverterCulture != null ? binding.ConverterCulture : CultureInfo.CurrentCulture;

                // Telerik property should take precedence over the WPF Framework.
                var effectiveStringFormat = string.IsNullOrEmpty(stringFormat) ? binding.StringFormat : stringFormat;

                func = ApplyEffectiveStringFormat(culture, effectiveStringFormat, func);
                func = ApplyBindingTargetNullValue(binding, func);
                func = ApplyBindingFallbackValue(binding, func);
            }

            return func;
        }

        internal static Func<object, object> ApplyBindingConverterAndStringFormat(Binding binding, Func<object, object> func)
        {
            // Reads binding.StringFormat before any null check, so binding must not be null for
            // this overload.
            return BindingToExpressionHelper.ApplyBindingConverterAndStringFormat(binding, binding.StringFormat, func);
        }

        private static Func<object, object> ApplyBindingConverter(Binding binding, Func<object, object> func)
        {
            Func<object, object> result = null;
            if (binding != null && binding.Converter != null)
            {
                if (result == null)
                {
                    // Reads Converter, ConverterParameter and ConverterCulture from the binding on
                    // each call rather than capturing them now, and always asks for typeof(object)
                    // as the target type.
                    result = (object item) =>
                    {
                        return binding.Converter.Convert(func.Invoke(item), typeof(object), binding.ConverterParameter,
                            binding.ConverterCulture ?? CultureInfo.CurrentCulture);
                    };
                }

                return result;
            }
            
            return func;
        }

        private static Func<object, object> ApplyStringFormat(CultureInfo culture, string format, Func<object, object> func)
        {
            Func<object, object> result = null;
            
            if (!string.IsNullOrEmpty(format))
            {
                if (result == null)
                {
                    // The inner func runs first, and its result fills placeholder {0} using the
                    // given culture.
                    result = (object item) =>
                    {
                        return string.Format(culture, format, func.Invoke(item));
                    };
                }

                return result;
            }

            return func;
        }

        internal static string PrepareStringFormat(string format)
        {
            // A bare specifier such as "N2" becomes "{0:N2}". Anything that already contains a
            // brace, like "Total: {0}", is returned as is, and so is null or empty input.
            if (!string.IsNullOrEmpty(format) && !format.Contains("{"))
            {
                format = string.Concat("{0:", format, "}");
            }
            return format;
        }

        internal static Func<object, object> ApplyEffectiveStringFormat(CultureInfo culture, string format, Func<object, object> func)
        {
            return ApplyStringFormat(culture, PrepareStringFormat(format), func);
        }

        private static Func<object, object> ApplyBindingTargetNullValue(Binding binding, Func<object, object> func)
        {
            Func<object, object> result = null;

            // UnsetValue counts as not set, the same as null.
            if (binding != null && binding.TargetNullValue != null && binding.TargetNullValue != DependencyProperty.UnsetValue)
            {
                if (result == null)
                {
                    result = (object item) =>
                    {
                        var value = func.Invoke(item);
                        // Only a null result is replaced; other values pass through.
                        return value ?? binding.TargetNullValue;
                    };
                }

                return result;
            }

            return func;
        }

        private static Func<object, object> ApplyBindingFallbackValue(Binding binding, Func<object, object> func)
        {
            Func<object, object> result = null;

            if (binding != null && binding.FallbackValue != null && binding.FallbackValue != DependencyProperty.UnsetValue)
            {
                if (result == null)
                {
                    result = (object item) =>
                    {
                        try
                        {
                            // Any exception from the wrapped chain is swallowed and replaced by
                            // FallbackValue.
                            return func.Invoke(item);
                        }
                        catch
                        {
                            return binding.FallbackValue;
                        }
                    };
                }

                return result;
            }

            return func;
        }
    }
}
