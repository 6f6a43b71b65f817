/*
 * Adapts plain delegates to the ICallable interface so that buttons, page tables and fade-outs can
 * call them with an untyped argument array. Each From overload wraps its delegate in a
 * CallableFunction. That object's lambda takes positional arguments through argument and always
 * returns null.
 */
using System;
using System.Collections;
using Boo.Lang;

public static class Callables
{
    public static ICallable From(Action p_action)
    {
        return new CallableFunction(p_args =>
        {
            p_action();
            return null;
        });
    }

    public static ICallable From(Action<UIButton> p_action)
    {
        return new CallableFunction(p_args =>
        {
            p_action(argument(p_args, 0) as UIButton);
            return null;
        });
    }

    public static ICallable From(Action<Hashtable, int> p_action)
    {
        return new CallableFunction(p_args =>
        {
            // The as casts give null for a wrong type instead of throwing, and Convert.ToInt32
            // turns a missing second argument into 0.
            p_action(argument(p_args, 0) as Hashtable, Convert.ToInt32(argument(p_args, 1)));
            return null;
        });
    }

    private static object argument(object[] p_args, int p_index)
    {
        // A null or too-short argument array gives null rather than an index error, so a button
        // callback called with no arguments gets a null button.
        if (p_args == null || p_index >= p_args.Length)
        {
            return null;
        }
        return p_args[p_index];
    }

    [Serializable]
    private sealed class CallableFunction : ICallable
    {
        private readonly Func<object[], object> m_function;

        public CallableFunction(Func<object[], object> p_function)
        {
            this.m_function = p_function;
        }

        public object Call(object[] p_args)
        {
            return this.m_function(p_args);
        }
    }
}
