/*
 * Adapts any delegate to Boo's ICallable so that UI code can pass methods as callbacks.
 */
using System;
[Serializable]
public class UICallable : Boo.Lang.ICallable
{
	
private System.Delegate m_target;

public UICallable(System.Delegate p_target)
{
m_target = p_target;
}

public object Call(object[] p_args)
{
// Arguments are fitted to the target's parameter count: extra arguments are dropped and missing
// ones stay null. For example, two arguments passed to a one-parameter target pass only the first.
System.Int32 count = m_target.Method.GetParameters().Length;
object[] args = new object[count];
if (null != p_args)
{
System.Array.Copy(p_args, args, System.Math.Min(count, p_args.Length));
}
return m_target.DynamicInvoke(args);
}
}
