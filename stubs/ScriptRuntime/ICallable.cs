// Stands in for Boo.Lang.ICallable of Unity's script runtime (Boo.Lang.dll): a value that can be
// called with an argument array.
namespace Boo.Lang
{
	public interface ICallable
	{
		object Call(object[] args);
	}
}
