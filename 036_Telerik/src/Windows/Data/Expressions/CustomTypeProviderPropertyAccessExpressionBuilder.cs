/*
 * Reads a possibly nested property path from objects that may expose their shape through
 * ICustomTypeProvider, and builds expression trees that call that reader. The builder emits a call
 * to Property<T>(ICustomTypeProvider, string) with the member name as a constant. At run time the
 * path is split into a stack of segments, and GetPropertyValueRecursive pops one segment per
 * level. Each segment is resolved against the custom type when the current object provides one, or
 * against its runtime type otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Telerik.Windows.Data;
using System.Globalization;

namespace Telerik.Windows.Data.Expressions
{
    internal class CustomTypeProviderPropertyAccessExpressionBuilder : MemberAccessExpressionBuilderBase
    {
        private readonly Type propertyType;

        public CustomTypeProviderPropertyAccessExpressionBuilder(Type elementType, Type memberType, string memberName)
            : base(elementType, memberName)
        {
            // An element type that fails this check is rejected at construction with
            // ArgumentException.
            if (!elementType.IsCustomTypeProvider())
            {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, "ElementType: {0} did not implement {1}", elementType, typeof(ICustomTypeProvider)), "elementType");
            }

            this.propertyType = memberType;
        }

        public Type PropertyType
        {
            get { return this.propertyType; }
        }

        protected override Expression CreateMemberAccessExpressionOverride()
        {
            // Closes the generic Property method on the requested property type, so the call's
            // return type matches the member type the lambda expects.
            var customTypeProviderExtensionsMethod = CustomTypeProviderExtensions.CustomTypeProviderPropertyMethod.MakeGenericMethod(propertyType);

            var constantReplacement = Expression.Constant(this.MemberName);

            return Expression.Call(customTypeProviderExtensionsMethod, this.ParameterExpression, constantReplacement);
        }
    }

    public static class CustomTypeProviderExtensions
    {
        /// <summary>
        /// Generic method definitions are looked up once by parameter signature and closed with
        /// MakeGenericMethod where they are used.
        /// </summary>
        internal static readonly MethodInfo PropertyMethod = typeof(CustomTypeProviderExtensions).GetMethod("Property", new Type[] { typeof(object), typeof(string) });
        internal static readonly MethodInfo CustomTypeProviderPropertyMethod = typeof(CustomTypeProviderExtensions).GetMethod("Property", new Type[] { typeof(ICustomTypeProvider), typeof(string) });

        public static T Property<T>(this ICustomTypeProvider typeProvider, string propertyName)
        {
            return Property<T>((object)typeProvider, propertyName);
        }

        public static T Property<T>(object component, string propertyName)
        {
            // For "Address.Lines[0]", splitting on dots gives "Address", "Lines[0]", and bracket
            // splitting gives "Address", "Lines", "[0]". Reversing before filling the stack leaves
            // "Address" on top, so segments pop in path order.
            var tokens = propertyName.Split('.').SplitBySquareBrackets().Reverse().ToList();
            var stack = new Stack<string>(tokens);

            object propertyValue = GetPropertyValueRecursive<T>(component, stack);

            return UnboxT<T>.Unbox(propertyValue);
        }

        private static IEnumerable<string> SplitBySquareBrackets(this IEnumerable<string> tokens)
        {
            foreach (var currentToken in tokens)
            {
                // Only a token with a name before a trailing bracket group is split; a token that
                // is already "[0]" passes through unchanged.
                if (currentToken.Contains('[') && !currentToken.StartsWith("[") && currentToken.EndsWith("]"))
                {
                    var bracketTokens = currentToken.Split('[');
                    yield return bracketTokens.First();
                    yield return "[" + bracketTokens.Skip(1).First();
                }
                else
                {
                    yield return currentToken;
                }
            }
        }
    
        private static object GetPropertyValueRecursive<T>(object componentInstance, Stack<string> propertyNamesStack)
        {            
            // A null object anywhere along the path ends the walk with default(T) instead of
            // throwing.
            if (componentInstance == null)
            {
                return default(T);
            }
            
            Type componentType = null;
            var customTypeProvider = componentInstance as ICustomTypeProvider;
            if (customTypeProvider != null)
            {
                componentType = customTypeProvider.GetCustomType();
            }
            else
            {               
                componentType = componentInstance.GetType(); 
            }
            
            PropertyInfo propertyInfo = null;
            object[] indexers = null;
            
            var currentPropertyName = propertyNamesStack.Pop();
            
            if (currentPropertyName.StartsWith("[") && currentPropertyName.EndsWith("]"))
            {
                // A bracket segment reads the property named Item, the default name of a C#
                // indexer. The text inside the brackets is passed as a single string index, so
                // "[0]" passes "0", not an integer.
                propertyInfo = componentType.GetProperty("Item");
                indexers = new object[] { currentPropertyName.Trim('[', ']') };
            }
            else
            {
                propertyInfo = componentType.GetProperty(currentPropertyName);
            }

            if (propertyInfo == null)
            {
                string errorMessageFormat = "Property with specified name: {0} cannot be found on component: {1}";
                string frmattedErrorMessage = string.Format(CultureInfo.CurrentCulture, errorMessageFormat, currentPropertyName, componentInstance);
                throw new ArgumentException(frmattedErrorMessage, "propertyNamesStack");
            }
            
            componentInstance = propertyInfo.GetValue(componentInstance, indexers);
            // Recurses until the stack is empty; the last value read is the result.
            if (propertyNamesStack.Count > 0)
            {
                return GetPropertyValueRecursive<T>(componentInstance, propertyNamesStack);
            }
            else
            {
                return componentInstance;
            }
        }
    }
}
