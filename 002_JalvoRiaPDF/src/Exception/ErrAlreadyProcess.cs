/*
 * Defines the exception thrown when an already disposed object is used again; it always carries
 * the same fixed message.
 */
namespace JalvoRia.PDF.Exception
{
	/// <summary>既に処理 (Dispose) 済みのオブジェクトを使おうとしたときの例外</summary>
	public class ErrAlreadyProcess : System.InvalidOperationException
	{
		public ErrAlreadyProcess() : base("The object has already been processed (disposed).")
		{
		}
	}
}
