/*
 * Turns an EMF byte stream into record objects and replays them. Reader.Read walks the stream
 * header by header, maps each record number to a same-named class in the Records namespace, and
 * has a new instance parse its own payload. Document keeps the records in file order for Play and
 * Dispose.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;

using JalvoRia.PDF.Drawing.EMF.Records;

namespace JalvoRia.PDF.Drawing.EMF {
	/// <summary>
	/// EMFファイルのメタファイルを読み込むクラスです。
	/// </summary>
	public class Document : CollectionBase, IDocument, IDisposable  {
		public Document() {
		}

		public Record this[int idx] {
			get { return (Record) InnerList[idx]; }
		}
		public void Play(Graphics g) {
			foreach(Record rec in InnerList) {
				rec.Play(g);
			}
		}

		#region IDocument メンバ

		public void Add(Record rec) {
			InnerList.Add(rec);
		}

		Record IDocument.GetObject(int id) {
			return null;
		}

		public void Dispose() {
			foreach(Record rec in InnerList) {
				rec.Dispose();
			}
		}
		#endregion
	}


	public class Reader {
		public static Document Read(Stream strm, Type[] targetRecords) {
			Document doc = new Document();
			byte[] buf = new byte[4096];
			string prefix = typeof(Records.Record).ToString();
			prefix = prefix.Substring(0, prefix.LastIndexOf(".") + 1);

			while(strm.Read(buf, 0, 8) == 8) {
				int iType = BitConverter.ToInt32(buf, 0);
				// The size counts the 8-byte header, so a size of 20 leaves a 12-byte payload in
				// buf.
				int iSize = BitConverter.ToInt32(buf, 4) - 8;
				if(buf.Length < iSize) {
					buf = new byte[iSize + 4096];
				}
				int got = 0, n;
				while(got < iSize && (n = strm.Read(buf, got, iSize - got)) > 0) got += n; // 一度で全部返さないストリームもある
				// An enum value with no name prints as digits, so an unknown type finds no class
				// and is skipped.
				Type typ = Type.GetType(prefix + (Records.RecordType) iType);
				if(typ != null) {
					bool bRead = true;
					// A null or empty filter keeps every record that has a class.
					if(targetRecords != null && targetRecords.Length > 0) {
						bRead = false;
						foreach(Type t in targetRecords) {
							if(t == typ) {
								bRead = true;
								break;
							}
						}
					}
					if(bRead) {
						Record rec = (Record) new System.ComponentModel.Design.Serialization.InstanceDescriptor(typ.GetConstructor(new Type[0]), new ArrayList()).Invoke();
						rec.SetDocument(doc);
						rec.Read(buf, 0, iSize);
						doc.Add(rec);
					}
				}
			}

			return doc;
		}
	}

}
