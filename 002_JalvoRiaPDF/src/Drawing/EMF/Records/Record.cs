/*
 * Defines the EMF record classes and a reflection-based reader that all of them share. Record.Read
 * walks the public instance fields of the runtime type and decodes numbers and enums from the
 * buffer one after another with BitConverter. It recurses into fields whose type derives directly
 * from Record. Arrays, strings and other types are skipped and left to overrides, which call
 * base.Read for the fixed part and then parse the variable tail, so the byte layout depends on
 * fields coming back in declaration order. Reader fills one instance per matching record from the
 * payload after its 8-byte header.
 */
using System;
using System.Reflection;
using System.Collections;
using System.Drawing;
using System.Text;

namespace JalvoRia.PDF.Drawing.EMF.Records {
	/// <summary>
	/// Record numbers as read from each header. Reader looks up a class by the enum name, so a
	/// record type is parsed only when a Records class carries exactly that name.
	/// </summary>
	enum RecordType {
		EMR_HEADER = 1,
		EMR_POLYBEZIER = 2,
		EMR_POLYGON = 3,
		EMR_POLYLINE = 4,
		EMR_POLYBEZIERTO = 5,
		EMR_POLYLINETO = 6,
		EMR_POLYPOLYLINE = 7,
		EMR_POLYPOLYGON = 8,
		EMR_SETWINDOWEXTEX = 9,
		EMR_SETWINDOWORGEX = 10,
		EMR_SETVIEWPORTEXTEX = 11,
		EMR_SETVIEWPORTORGEX = 12,
		EMR_SETBRUSHORGEX = 13,
		EMR_EOF = 14,
		EMR_SETPIXELV = 15,
		EMR_SETMAPPERFLAGS = 16,
		EMR_SETMAPMODE = 17,
		EMR_SETBKMODE = 18,
		EMR_SETPOLYFILLMODE = 19,
		EMR_SETROP2 = 20,
		EMR_SETSTRETCHBLTMODE = 21,
		EMR_SETTEXTALIGN = 22,
		EMR_SETCOLORADJUSTMENT = 23,
		EMR_SETTEXTCOLOR = 24,
		EMR_SETBKCOLOR = 25,
		EMR_OFFSETCLIPRGN = 26,
		EMR_MOVETOEX = 27,
		EMR_SETMETARGN = 28,
		EMR_EXCLUDECLIPRECT = 29,
		EMR_INTERSECTCLIPRECT = 30,
		EMR_SCALEVIEWPORTEXTEX = 31,
		EMR_SCALEWINDOWEXTEX = 32,
		EMR_SAVEDC = 33,
		EMR_RESTOREDC = 34,
		EMR_SETWORLDTRANSFORM = 35,
		EMR_MODIFYWORLDTRANSFORM = 36,
		EMR_SELECTOBJECT = 37,
		EMR_CREATEPEN = 38,
		EMR_CREATEBRUSHINDIRECT = 39,
		EMR_DELETEOBJECT = 40,
		EMR_ANGLEARC = 41,
		EMR_ELLIPSE = 42,
		EMR_RECTANGLE = 43,
		EMR_ROUNDRECT = 44,
		EMR_ARC = 45,
		EMR_CHORD = 46,
		EMR_PIE = 47,
		EMR_SELECTPALETTE = 48,
		EMR_CREATEPALETTE = 49,
		EMR_SETPALETTEENTRIES = 50,
		EMR_RESIZEPALETTE = 51,
		EMR_REALIZEPALETTE = 52,
		EMR_EXTFLOODFILL = 53,
		EMR_LINETO = 54,
		EMR_ARCTO = 55,
		EMR_POLYDRAW = 56,
		EMR_SETARCDIRECTION = 57,
		EMR_SETMITERLIMIT = 58,
		EMR_BEGINPATH = 59,
		EMR_ENDPATH = 60,
		EMR_CLOSEFIGURE = 61,
		EMR_FILLPATH = 62,
		EMR_STROKEANDFILLPATH = 63,
		EMR_STROKEPATH = 64,
		EMR_FLATTENPATH = 65,
		EMR_WIDENPATH = 66,
		EMR_SELECTCLIPPATH = 67,
		EMR_ABORTPATH = 68,
		res_69 = 69, // reserved
		EMR_COMMENT = 70,
		EMR_FILLRGN = 71,
		EMR_FRAMERGN = 72,
		EMR_INVERTRGN = 73,
		EMR_PAINTRGN = 74,
		EMR_EXTSELECTCLIPRGN = 75,
		EMR_BITBLT = 76,
		EMR_STRETCHBLT = 77,
		EMR_MASKBLT = 78,
		EMR_PLGBLT = 79,
		EMR_SETDIBITSTODEVICE = 80,
		EMR_STRETCHDIBITS = 81,
		EMR_EXTCREATEFONTINDIRECTW = 82,
		EMR_EXTTEXTOUTA = 83, 
		EMR_EXTTEXTOUTW = 84,
		EMR_POLYBEZIER16 = 85,
		EMR_POLYGON16 = 86,
		EMR_POLYLINE16 = 87,
		EMR_POLYBEZIERTO16 = 88,
		EMR_POLYLINETO16 = 89,
		EMR_POLYPOLYLINE16 = 90,
		EMR_POLYPOLYGON16 = 91,
		EMR_POLYDRAW16 = 92,
		EMR_CREATEMONOBRUSH = 93,
		EMR_CREATEDIBPATTERNBRUSHPT = 94,
		EMR_EXTCREATEPEN = 95,
		EMR_POLYTEXTOUTA = 96,
		EMR_POLYTEXTOUTW = 97,
		EMR_SETICMMODE = 98,
		EMR_CREATECOLORSPACE = 99,
		EMR_SETCOLORSPACE = 100,
		EMR_DELETECOLORSPACE = 101,
		EMR_GLSRECORD = 102,
		EMR_GLSBOUNDEDRECORD = 103,
		EMR_PIXELFORMAT = 104,
		EMR_DRAWESCAPE = 105,
		EMR_EXTESCAPE = 106,
		res_107 = 107, // reserved
		EMR_SMALLTEXTOUT = 108,
		EMR_FORCEUFIMAPPING = 109,
		EMR_NAMEDESCAPE = 110,
		EMR_COLORCORRECTPALETTE = 111,
		EMR_SETICMPROFILEA = 112,
		EMR_SETICMPROFILEW = 113,
		EMR_ALPHABLEND = 114,
		EMR_SETLAYOUT = 115,
		EMR_TRANSPARENTBLT = 116,
		res_117 = 117, // reserved
		EMR_GRADIENTFILL = 118,
		EMR_SETLINKEDUFIS = 119,
		EMR_SETTEXTJUSTIFICATION = 120,
		EMR_COLORMATCHTOTARGETW = 121,
		EMR_CREATECOLORSPACEW = 122,
	}

	/// <summary>
	/// Marks an int or uint field whose decoded value Record.Read also stores as the record's
	/// ObjectID.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	class ObjectIDAttribute : System.Attribute {
	}

	/// <summary>
	/// Base for both whole records and nested structures such as RECTL; a subclass that only
	/// declares fields needs no code of its own to be parsed.
	/// </summary>
	public class Record : IDisposable {
		private IDocument m_Document;

		public virtual void Dispose() {
			m_Document = null;
		}

		internal void SetDocument(IDocument doc) {
			m_Document = doc;
		}

		/// <summary>
		/// Reads fields starting at pos and returns the bytes consumed, so callers can advance past
		/// this part. A byte takes 1 byte, short and ushort take 2, and int, uint, enums and float
		/// take 4. For example, RECTL with four ints returns 16 and XFORM with six floats returns
		/// 24. Any other field type consumes nothing and keeps its previous value.
		/// </summary>
		public virtual int Read(byte[] buf, int pos, int len) {
			int ret = 0;
			foreach(FieldInfo fi in GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
				int l = 0;
				bool bObject = fi.GetCustomAttributes(typeof(ObjectIDAttribute), true).Length > 0;
				// Only types whose immediate base is Record are read as nested structures; a class
				// deriving from another subclass matches no branch and is skipped.
				if(fi.FieldType.BaseType == typeof(Records.Record)) {
					Record sub = (Record) new System.ComponentModel.Design.Serialization.InstanceDescriptor(
						fi.FieldType.GetConstructor(new Type[0]), new ArrayList()).Invoke();
					// The nested record gets the remaining len, which lets RGNDATA inside
					// EMR_EXTSELECTCLIPRGN take every rectangle to the end of the payload.
					l = sub.Read(buf, pos, len);
					fi.SetValue(this, sub);
				} else if(fi.FieldType == typeof(byte)) {
					fi.SetValue(this, buf[pos]);
					l = 1;
				} else if(fi.FieldType == typeof(short)) {
					fi.SetValue(this, BitConverter.ToInt16(buf, pos));
					l = 2;
				} else if(fi.FieldType == typeof(ushort)) {
					fi.SetValue(this, BitConverter.ToUInt16(buf, pos));
					l = 2;
				} else if(fi.FieldType == typeof(int)) {
					int n = BitConverter.ToInt32(buf, pos);
					fi.SetValue(this, n);
					// Only the int and uint branches honour ObjectIDAttribute.
					if(bObject) m_ObjectID = n;
					l = 4;
				} else if(fi.FieldType == typeof(uint)) {
					uint n = BitConverter.ToUInt32(buf, pos);
					fi.SetValue(this, n);
					if(bObject) m_ObjectID = (int)n;
					l = 4;
				} else if(fi.FieldType.IsEnum) {
					fi.SetValue(this, Enum.ToObject(fi.FieldType, BitConverter.ToUInt32(buf, pos)));
					l = 4;
				} else if(fi.FieldType == typeof(float)) {
					fi.SetValue(this, BitConverter.ToSingle(buf, pos));
					l = 4;
				}
				pos += l;
				len -= l;
				ret += l;
			}
			return ret;
		}

		/// <summary>
		/// -1 means no field carried ObjectIDAttribute, or none has been read yet.
		/// </summary>
		protected int m_ObjectID = -1;
		public int ObjectID {
			get {
				return m_ObjectID;
			}
		}

		/// <summary>
		/// Does nothing by default; Document.Play calls it for every record in order.
		/// </summary>
		public virtual void Play(Graphics g) {
		}

		/// <summary>
		/// Builds a readable dump with spc as indentation and recurses into nested records with two
		/// more spaces. Integer fields also show hex sized to their width, so a byte 255 prints as
		/// 255 (FF) and a short -1 as -1 (FFFF).
		/// </summary>
		private string ToString(string spc) {
			string txt;
			txt = "" + GetType().Name + " = {\n";
			foreach(MemberInfo mi in GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetField | BindingFlags.GetProperty)) {
				if(mi is FieldInfo) {
					FieldInfo fi = (FieldInfo) mi;
					object v = fi.GetValue(this);
					if(fi.FieldType.BaseType == typeof(Records.Record)) {
						txt = txt + spc + "  " + fi.Name + " " + ((Record) v).ToString(spc + "  ");
					} else if(fi.FieldType == typeof(byte)) {
						txt = txt + spc + "  " + fi.Name + " = " + v 
							+ string.Format(" ({0:X2})\n", v);
					} else if(fi.FieldType == typeof(short) || fi.FieldType == typeof(ushort)) {
						txt = txt + spc + "  " + fi.Name + " = " + v
							+ string.Format(" ({0:X4})\n", v);
					} else if(fi.FieldType == typeof(int) || fi.FieldType == typeof(uint)) {
						txt = txt + spc + "  " + fi.Name + " = " + v 
							+ string.Format(" ({0:X8})\n", v);
					} else {
						txt = txt + spc + "  " + fi.Name + " = " + v + "\n";
					}
				} else if(mi is PropertyInfo) {
					PropertyInfo pi = (PropertyInfo) mi;
					try {
						object v = pi.GetValue(this, null);
						txt = txt + spc + "  " + pi.Name + " = " + v + "\n";
					} catch(System.Exception) {
						// Indexers such as RGNDATA's throw when read without an index, so they
						// print as the declaring type name followed by [].
						txt = txt + spc + "  " + pi.Name + " = " + pi.DeclaringType.Name + "[]\n";
					}
				}
			}
			txt = txt + spc +  "}\n";

			return txt;
		}

		public override string ToString() {
			return ToString("");
		}
	}

	/// <summary>
	/// RECTL は長方形を定義してます。
	/// </summary>
	public class RECTL : Record {
		public int left;
		public int top;
		public int right;
		public int bottom;
	}

	/// <summary>
	/// POINTS は 16bit のXとY座標値を指定するレコードです。
	/// </summary>
	public class POINTS : Record {
		public short x, y;
	}

	/// <summary>
	/// POINTL は 32bitのXとY座標値を指定するレコードです。
	/// </summary>
	public class POINTL : Record {
		public int x, y;
	}
	public class SIZEL : Record {
		public int cx, cy;
	}
	public class XFORM : Record {
		public float eM11;
		public float eM12;
		public float M21;
		public float M22;
		public float eDx;
		public float eDy;
	}

	#region RgnData

	/// <summary>
	/// RGNDATAHEADERはリージョン構造の各ヘッダを指定するレコードです。
	/// </summary>
	public class RGNDATAHEADER : Record {
		public uint dwSize;
		public uint iType;
		public uint nCount;
		public uint nRgnSize;
		public RECTL rcBound;
	}
	/// <summary>
	/// RGNDATAはリージョン構造を指定するレコードです。
	/// </summary>
	public class RGNDATA : Record {
		public RGNDATAHEADER rdh;
		public RECTL this[int idx] {
			get {
				return (RECTL) m_Rects[idx];
			}
		}
		/// <summary>
		/// Reads the 32-byte header (four uints and a RECTL), then 16-byte RECTLs while at least 16
		/// bytes remain. A 64-byte payload yields two rectangles, and a 72-byte one also yields
		/// two, leaving 8 bytes unread.
		/// </summary>
		public override int Read(byte[] buf, int pos, int len) {
			int ret = 0;
			int l = base.Read(buf, pos, len);
			pos += l;
			len -= l;
			ret += l;
			for(; len >= 16; ) { // RECTLレコードサイズは一つ16バイト
				RECTL r = new RECTL();
				l = r.Read(buf, pos, len);
				m_Rects.Add(r);
				pos += l;
				len -= l;
				ret += l;
			}
			return ret;
		}
		ArrayList m_Rects = new ArrayList();
	}
	#endregion

	#region Text

	public class LOGFONT : Record {
		public int lfHeight;
		public int lfWidth;
		public int lfEscapement;
		public int lfOrientation;
		public int lfWeight;
		public byte lfItalic;
		public byte lfUnderline;
		public byte lfStrikeOut;
		public byte lfCharSet;
		public byte lfOutPrecision;
		public byte lfClipPrecision;
		public byte lfQuality;
		public byte lfPitchAndFamily;
		string m_lfFaceName;
		public string lfFaceName {
			get { return m_lfFaceName; }
		}

		/// <summary>
		/// After the fixed fields (five ints and eight bytes, 28 in all), the face name is read as
		/// 64 bytes of UTF-16, up to 32 characters, and the returned count adds 72 for it.
		/// </summary>
		public override int Read(byte[] buf, int pos, int len) {
			int ret = 0;
			int l = base.Read(buf, pos, len);
			pos += l;
			ret += l;
			m_lfFaceName = Encoding.Unicode.GetString(buf, pos, 64);
			m_lfFaceName = m_lfFaceName.Split('\0')[0]; // 32文字ちょうどの名前は終端の0を持たない
			l = 72;
			ret += l;
			return ret;
		}
	}

	/// <summary>
	/// Nested text block of EMR_EXTTEXTOUTW. Its fixed part is 40 bytes, and the string and spacing
	/// array are read directly after it.
	/// </summary>
	public class EMRTEXT : Record {
		public POINTL ptlReference;
		public int nChars;
		public uint offString;
		public uint fOptions;
		public RECTL rcl;
		public uint offDx;
		string m_strText;

		ArrayList m_Dxs = new ArrayList();

		public string strText { get { return m_strText; } }
		public int[] Dxs { get { return (int[]) m_Dxs.ToArray(typeof(int)); } }

		public override int Read(byte[] buf, int pos, int len) {
			int ret = 0;
			int l = base.Read(buf, pos, len);
			pos += l;
			ret += l;
			// The string is nChars UTF-16 code units, two bytes each.
			m_strText = Encoding.Unicode.GetString(buf, pos, nChars * 2);
			// The text area is padded to a 4-byte boundary: 3 characters take 6 bytes, rounded to
			// 8, so the first spacing value starts 8 bytes later.
			l = (nChars * 2 + 3) / 4 * 4;
			pos += l;
			ret += l;
			// Reads one 4-byte advance per character; Dxs returns them as a new int array.
			for(int i = 0; i < nChars; i++) {
				m_Dxs.Add(BitConverter.ToInt32(buf, pos + i * 4));
			}
			l = nChars * 4;
			pos += l;
			ret += l;

			return ret;
		}
	}
	#endregion


	public class BITMAPINFOHEADER : Record {
		public uint biSize;
		public int biWidth;
		public int biHeight;
		public ushort biPlanes;
		public ushort biBitCount;
		public uint biCompression;
		public uint biSizeImage;
		public int biXPelsPerMeter;
		public int biYPelsPerMeter;
		public uint biClrUsed;
		public uint biClrImportant;
	}

	public class EMR_POLYGON : Record {
		public RECTL rclBounds;
		public uint cpts;
		public POINTL[] apts;

		/// <summary>
		/// base.Read fills rclBounds and cpts and skips the apts array. The points then follow as
		/// cpts 8-byte POINTLs, so cpts 4 consumes 20 + 32 = 52 bytes.
		/// </summary>
		public override int Read(byte[] buf, int pos, int len) {
			int ret = 0;
			int l = base.Read(buf, pos, len);
			pos += l;
			len -= l;
			ret += l;
			apts = new POINTL[cpts];
			for(uint i = 0; i < cpts; i++) {
				apts[i] = new POINTL();
				l = apts[i].Read(buf, pos, len);
				pos += l;
				len -= l;
				ret += l;
			}
			return ret;
		}
	}

	public class EMR_POLYGON16 : Record {
		public RECTL rclBounds;
		public uint cpts;
		public POINTS[] apts;

		/// <summary>
		/// Same layout as EMR_POLYGON but with 4-byte POINTS, so cpts 4 consumes 20 + 16 = 36
		/// bytes.
		/// </summary>
		public override int Read(byte[] buf, int pos, int len) {
			int ret = 0;
			int l = base.Read(buf, pos, len);
			pos += l;
			len -= l;
			ret += l;
			apts = new POINTS[cpts];
			for(uint i = 0; i < cpts; i++) {
				apts[i] = new POINTS();
				l = apts[i].Read(buf, pos, len);
				pos += l;
				len -= l;
				ret += l;
			}
			return ret;
		}
	}

	public class EMR_POLYPOLYGON : Record {
		public RECTL rclBounds;
		public uint nPolys;
		public uint cpts;
		public uint[] aPolyCounts;
		public POINTL[] apts;

		/// <summary>
		/// After rclBounds, nPolys and cpts come nPolys 4-byte counts, then cpts points for all
		/// polygons together. Each count says how many consecutive points belong to its polygon,
		/// for example counts 3 and 4 with cpts 7.
		/// </summary>
		public override int Read(byte[] buf, int pos, int len) {
			int ret = 0;
			int l = base.Read(buf, pos, len);
			pos += l;
			len -= l;
			ret += l;
			aPolyCounts = new uint[nPolys];
			for(uint i = 0; i < nPolys; i++) {
				aPolyCounts[i] = BitConverter.ToUInt32(buf, pos);
				l = 4;
				pos += l;
				len -= l;
				ret += l;
			}
			apts = new POINTL[cpts];
			for(uint i = 0; i < cpts; i++) {
				apts[i] = new POINTL();
				l = apts[i].Read(buf, pos, len);
				pos += l;
				len -= l;
				ret += l;
			}
			return ret;
		}
	}

	public class EMR_POLYPOLYGON16 : Record {
		public RECTL rclBounds;
		public uint nPolys;
		public uint cpts;
		public uint[] aPolyCounts;
		public POINTS[] apts;

		/// <summary>
		/// Same layout as EMR_POLYPOLYGON, with 4-byte POINTS instead of POINTL.
		/// </summary>
		public override int Read(byte[] buf, int pos, int len) {
			int ret = 0;
			int l = base.Read(buf, pos, len);
			pos += l;
			len -= l;
			ret += l;
			aPolyCounts = new uint[nPolys];
			for(uint i = 0; i < nPolys; i++) {
				aPolyCounts[i] = BitConverter.ToUInt32(buf, pos);
				l = 4;
				pos += l;
				len -= l;
				ret += l;
			}
			apts = new POINTS[cpts];
			for(uint i = 0; i < cpts; i++) {
				apts[i] = new POINTS();
				l = apts[i].Read(buf, pos, len);
				pos += l;
				len -= l;
				ret += l;
			}
			return ret;
		}
	}
	public class EMR_SETPOLYFILLMODE : Record {
		public uint iMode;
	}
	public class EMR_SAVEDC : Record {
	}
	public class EMR_GDICOMMENT : Record {
	}
	public class EMR_SETICMMODE : Record {
	}
	public class EMR_SETMITERLIMIT : Record {
	}
	public class EMR_BEGINPATH : Record {
	}
	public class EMR_ENDPATH : Record {
	}
	public class EMR_HEADER : Record {
		public RECTL rclBounds;
		public RECTL rclFrame;
		public uint dSignature;
		public uint nVersion;
		public uint nBytes;
		public uint nRecords;
		public ushort nHandles;
		public ushort sReserved;
		public uint nDescription;
		public uint offDescription;
		public uint nPalEntries;
		public SIZEL szlDevice;
		public SIZEL szlMillimeters;
	}
	public class EMR_SETWINDOWEXTEX : Record {
		public SIZEL szlExtent;
	}
	public class EMR_SETVIEWPORTEXTEX : Record {
		public SIZEL szlExtent;
	}
	public class EMR_SETWINDOWORGEX : Record {
		public POINTL ptlOrigin;
	}
	public class EMR_EOF : Record {
	}
	public class EMR_SETMAPMODE : Record {
		public uint iMode;
	}
	public class EMR_SETBKMODE : Record {
		public uint iMode;
	}
	public class EMR_SETROP2 : Record {
		public ROP2 iMode;
	}
	public class EMR_SETSTRETCHBLTMODE : Record {
		public uint iMode;
	}
	public class EMR_SETTEXTALIGN : Record {
		public uint iMode;
	}
	public class EMR_SETTEXTCOLOR : Record {
		public uint crColor;
	}
	public class EMR_SETBKCOLOR : Record {
		public uint crColor;
	}
	public class EMR_INTERSECTCLIPRECT : Record {
		public RECTL rclClip;
	}
	public class EMR_RESTOREDC : Record {
		public int iRelative;
	}
	public class EMR_MODIFYWORLDTRANSFORM : Record {
		public XFORM xform;
		public uint iMode;
	}
	public class EMR_SELECTOBJECT : Record {
		public uint ihObject;
	}
	public class EMR_SELECTPALETTE : Record {
		public uint ihPal;
	}
	public class EMR_DELETEOBJECT : Record {
		public uint ihObject;
	}
	/// <summary>
	/// rgnData comes last, so its nested Read receives the whole remaining payload.
	/// </summary>
	public class EMR_EXTSELECTCLIPRGN : Record {
		public uint cbRgnData;
		public int iMode;
		public RGNDATA rgnData;
	}
	public class EMR_BITBLT : Record {
		public RECTL rclBounds;
		public int xDest;
		public int yDest;
		public int cxDest;
		public int cyDest;
		public uint dwRop;
		public int xSrc;
		public int ySrc;
		/// <summary>
		/// xformSrc is nested, so its 24 bytes sit between ySrc and crBkColorSrc.
		/// </summary>
		public XFORM xformSrc;
		public uint crBkColorSrc;
		public uint iUsageSrc;
		public uint offBmiSrc;
		public uint cbBmiSrc;
		public uint offBitsSrc;
		public uint cbBitsSrc;
	}
    /// <summary>
    /// ihFont carries ObjectIDAttribute, so after Read the record's ObjectID is the handle index of
    /// the font it creates.
    /// </summary>
    public class EMR_EXTCREATEFONTINDIRECTW : Record {
		[ObjectID]
		public uint ihFont;
		public LOGFONT elfw;

		/// <summary>
		/// このレコードで生成するフォント。
		/// </summary>
		System.Drawing.Font m_Font;

		/// <summary>
		/// Builds the font once from elfw on the first play and keeps it until Dispose; g is not
		/// used.
		/// </summary>
		public override void Play(Graphics g) {
			// フォントが指定されてない場合は再生成
			if(m_Font == null) {
				// The sign of lfHeight is dropped, and the magnitude is used as a pixel size.
				float sz = Math.Abs(elfw.lfHeight);
				// For a 9-point default font this gives 9 * 96 / 72 = 12.
				if(sz == 0) sz = SystemFonts.DefaultFont.SizeInPoints * 96 / 72; // 0は既定の大きさ (96dpiのピクセル)
				FontStyle style = 0;
				if(elfw.lfItalic != 0) style |= FontStyle.Italic;
				if(elfw.lfStrikeOut!= 0)style |= FontStyle.Strikeout;
				if(elfw.lfUnderline != 0) style |= FontStyle.Underline;
				// For example, 700 gives Bold, while 400 or less stays regular.
				if(elfw.lfWeight > 400) style |= FontStyle.Bold; // 400=Normal
				
				// lfCharSet is passed on as the GDI character set byte.
				m_Font = new Font(elfw.lfFaceName, sz, style, GraphicsUnit.Pixel, elfw.lfCharSet);
			}

		}
		/// <summary>
		/// Disposes the font only if Play created it, then clears the document link in the base.
		/// </summary>
		public override void Dispose() {
			if(m_Font != null) m_Font.Dispose();
			base.Dispose();
		}
	}
	public class EMR_STRETCHDIBITS : Record {
		public RECTL rclBounds;
		public int xDest;
		public int yDest;
		public int xSrc;
		public int ySrc;
		public int cxSrc;
		public int cySrc;
		public uint offBmiSrc;
		public int cbBmiSrc;
		public uint offBitsSrc;
		public int cbBitsSrc;
		public uint iUsageSrc;
		public uint dwRop;
		public int cxDest;
		public int cyDest;
		/// <summary>
		/// BmiSrc derives directly from Record, so base.Read parses it right after cyDest. BitsSrc
		/// is a byte array and is skipped there.
		/// </summary>
		public BITMAPINFOHEADER BmiSrc;
		public byte[] BitsSrc;

		public override int Read(byte[] buf, int pos, int len) {
			int ret = 0;
			int l = base.Read(buf, pos, len);
			pos += l;
			ret += l;

			// The bits are located by offBitsSrc, not by the end of BmiSrc. With pos starting at 0
			// as Reader passes it, offBitsSrc 120 moves pos to 112, and cbBitsSrc bytes are copied
			// from there.
			BitsSrc = new byte[cbBitsSrc];
			l = (int) offBitsSrc - 8 - pos; // ビットの位置はレコード先頭 (種類・大きさの 8 バイトを含む) から
			pos += l;
			ret += l;

			Array.Copy(buf, pos, BitsSrc, 0, cbBitsSrc);
			pos += cbBitsSrc;
			ret += cbBitsSrc;

			return ret;
		}
	}

	/// <summary>
	/// emrtext is read by EMRTEXT.Read after the 28 bytes of fixed fields.
	/// </summary>
	public class EMR_EXTTEXTOUTW : Record {
		public RECTL rclBounds;
		public uint iGraphicsMode;
		public float exScale;
		public float eyScale;
		public EMRTEXT emrtext;
	}

}
