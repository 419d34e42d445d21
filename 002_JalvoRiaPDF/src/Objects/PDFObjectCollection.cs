/*
 * Holds the PDF objects of one document in order and records the version string for its header.
 */
using System;
using System.Collections;

namespace JalvoRia.PDF.Objects
{
	/// <summary>PDF オブジェクト コレクション。追加した順にオブジェクト番号 (1 から) を振る。</summary>
	public class PDFObjectCollection : CollectionBase
	{
		/// <summary>PDF のバージョン (ヘッダ "%PDF-" に続く文字列)</summary>
		protected string m_Version = "1.6";

		public PDFObjectCollection()
		{
		}

		/// <summary>オブジェクトを追加し、このコレクションでのオブジェクト番号を振る。</summary>
		public int Add( PDFObject obj )
		{
			// Adding an object already present keeps its number; otherwise its number is the new
			// count, so the first object gets 1 and the third gets 3.
			if( !this.InnerList.Contains( obj ) )
			{
				this.InnerList.Add( obj );
				obj.m_Number = this.InnerList.Count;
			}
			return obj.m_Number;
		}

		/// <summary>オブジェクトを取得する。</summary>
		public PDFObject this[ int idx ]
		{
			get
			{
				return (PDFObject) this.InnerList[ idx ];
			}
		}

		/// <summary>PDF のバージョンを取得/指定する。</summary>
		public string Version
		{
			get
			{
				return m_Version;
			}
			set
			{
				m_Version = value;
			}
		}
	}
}
