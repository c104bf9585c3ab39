// Stands in for xLua's delegate bridges: any delegate type made from a Lua function, built with expression trees.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace XLua
{
    static class DelegateBridge
    {
        static readonly Dictionary<Type, Func<LuaFunction, Delegate>> factories = new Dictionary<Type, Func<LuaFunction, Delegate>>();

        static readonly MethodInfo invoke = typeof(LuaFunction).GetMethod("InvokeForDelegate", BindingFlags.NonPublic | BindingFlags.Instance);

        /// <summary>
        /// A delegate of delegateType whose call passes its arguments to fn and converts fn's
        /// first result to the delegate's return type. One compiled factory per delegate type.
        /// </summary>
        internal static Delegate Create(Type delegateType, LuaFunction fn)
        {
            Func<LuaFunction, Delegate> factory;
            if (!factories.TryGetValue(delegateType, out factory))
            {
                MethodInfo signature = delegateType.GetMethod("Invoke");
                ParameterExpression function = Expression.Parameter(typeof(LuaFunction), "fn");
                ParameterExpression[] ps = signature.GetParameters()
                    .Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
                Expression args = Expression.NewArrayInit(typeof(object),
                    ps.Select(p => (Expression)Expression.Convert(p, typeof(object))));
                Expression call = Expression.Call(function, invoke, args, Expression.Constant(signature.ReturnType, typeof(Type)));
                Expression body = signature.ReturnType == typeof(void) ? call : Expression.Convert(call, signature.ReturnType);
                LambdaExpression inner = Expression.Lambda(delegateType, body, ps);
                factory = Expression.Lambda<Func<LuaFunction, Delegate>>(Expression.Convert(inner, typeof(Delegate)), function).Compile();
                factories[delegateType] = factory;
            }
            return factory(fn);
        }
    }
}
