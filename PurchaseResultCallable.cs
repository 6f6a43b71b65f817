using System;
using Boo.Lang;

/// <summary>
/// Callable over the store purchase answer: item id, whether it succeeded, and the receipt.
/// </summary>
[Serializable]
public sealed class PurchaseResultCallable : ICallable
{
	private Action<string, bool, string> m_target;

	public PurchaseResultCallable(Action<string, bool, string> p_target)
	{
		m_target = p_target;
	}

	public object Call(object[] p_args)
	{
		object itemId = arg(p_args, 0);
		object receipt = arg(p_args, 2);
		m_target(itemId == null ? null : itemId.ToString(), Convert.ToBoolean(arg(p_args, 1)), receipt == null ? null : receipt.ToString());
		return null;
	}

	private static object arg(object[] p_args, int p_index)
	{
		return (p_args != null && p_index < p_args.Length) ? p_args[p_index] : null;
	}
}
