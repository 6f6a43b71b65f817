/*
 * Wraps an Action as a Boo ICallable; Call runs it with the arguments and returns null.
 */
using System;
using Boo.Lang;

public class ActionCallable : ICallable
{
    private Action<object[]> m_action;

    public ActionCallable(Action<object[]> p_action)
    {
        m_action = p_action;
    }

    /// <summary>
    /// The argument array is ignored.
    /// </summary>
    public ActionCallable(Action p_action) : this(args => p_action())
    {
    }

    public object Call(object[] args)
    {
        m_action(args);
        return null;
    }
}
