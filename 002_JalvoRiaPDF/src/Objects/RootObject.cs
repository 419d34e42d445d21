/*
 * Catalog (/Catalog) dictionary that refers to the page tree root through a reference. The
 * parameterless constructor leaves Dictionary unset.
 */
namespace JalvoRia.PDF.Objects
{
	/// <summary>ルート オブジェクト</summary>
	public class RootObject : PDFObject
	{
		/// <summary>ルート オブジェクト</summary>
		public RootObject()
		{
		}
		/// <summary>ルート オブジェクト</summary>
		/// <param name="pages">ルートに指定するページ コレクションオブジェクト</param>
		public RootObject( PagesObject pages )
		{
			base.Dictionary = new DictionaryObject();
			base.Dictionary[ "Type" ]  = "/Catalog";
			base.Dictionary[ "Pages" ] = new ReferenceObject( pages );
		}
		/// <summary>オブジェクトを表す文字列を返す。 返値：オブジェクトを表す文字列(オブジェクト名)</summary>
		public override string ToString()
		{
			return base.ToString() + "(Root)";
		}
	}
}
