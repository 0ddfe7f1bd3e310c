using System;
using System.Collections.Concurrent;
using System.Linq.Expressions;
using Telerik.Windows.Data.Expressions;

namespace Telerik.Windows.Data
{
    /// <summary>
    /// Compiles one expression into a function over items, once for each item type: the names of
    /// an expression read from text are bound to that type's members. A type the expression can't
    /// be bound to gets no function (null). Safe to use from several threads.
    /// </summary>
    public class FuncCache<T>
    {
        private readonly Expression expression;
        private readonly ConcurrentDictionary<Type, Func<object, T>> functions = new ConcurrentDictionary<Type, Func<object, T>>();

        public FuncCache(Expression expression)
        {
            this.expression = expression;
        }

        public Func<object, T> GetFunc(Type itemType)
        {
            if (this.expression == null || itemType == null)
            {
                return null;
            }

            return this.functions.GetOrAdd(itemType, this.Compile);
        }

        private Func<object, T> Compile(Type itemType)
        {
            ParameterExpression parameter = Expression.Parameter(typeof(object), "item");
            Expression item = Expression.Convert(parameter, itemType);
            Expression body;

            UnboundExpression unbound = this.expression as UnboundExpression;
            LambdaExpression lambda = this.expression as LambdaExpression;
            if (unbound != null)
            {
                body = ExpressionBinder.TryBind(unbound.Node, item);
            }
            else if (lambda != null)
            {
                body = lambda.Parameters.Count == 1 && lambda.Parameters[0].Type.IsAssignableFrom(itemType)
                    ? Expression.Invoke(lambda, Expression.Convert(parameter, lambda.Parameters[0].Type))
                    : null;
            }
            else
            {
                body = this.expression;
            }

            if (body == null)
            {
                return null;
            }

            try
            {
                if (body.Type != typeof(T))
                {
                    body = Expression.Convert(body, typeof(T));
                }

                return Expression.Lambda<Func<object, T>>(body, parameter).Compile();
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }
    }
}
