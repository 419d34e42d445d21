using JalvoRia.PDF.Drawing.EMF.Records;

namespace JalvoRia.PDF.Drawing.EMF {
	/// <summary>
	/// レコードが属するメタファイル文書。オブジェクト ID からそのオブジェクトを作ったレコードを返します。
	/// </summary>
	public interface IDocument {
		void Add(Record rec);
		Record GetObject(int id);
	}
}
