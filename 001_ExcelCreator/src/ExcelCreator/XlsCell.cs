/*
 * Reads and writes the current cell selection through the engine object that XlsCreator exposes as
 * XlsCrtR, and passes every engine error code back to the owning XlsCreator. XlsCell forwards
 * values and column width. XlsAttr forwards named attribute reads and writes, plus box borders.
 * Neither class stores the engine: each access fetches it from the report again, so both follow
 * whatever engine the report currently holds. After every engine call, the engine's ErrorNo goes
 * to SetError, so the report's error state reflects the most recent access.
 */
using System;
using XlsCrtR;

namespace ExcelCreator
{
	/// <summary>
	/// セル（Pos / Cell / PosOff / CellOff で選んだセルまたはセル範囲）
	/// 書き込みは範囲のすべてのセルへ、読み込みは範囲の左上のセルから行います。
	/// </summary>
	public class XlsCell
	{
		/// <summary>
		/// The owning report; both the engine and the error sink are reached through it.
		/// </summary>
		private XlsCreator m_XlsReport;
		private XlsAttr m_XlsAttr;

		public XlsCell(XlsCreator report)
		{
			m_XlsReport = report;
			// One attribute wrapper is built per cell wrapper and returned by every read of Attr,
			// so it works on the same selection.
			m_XlsAttr = new XlsAttr(report);
		}

		/// <summary>
		/// Fetched from the report on every use instead of being cached, so a replaced engine is
		/// picked up at once.
		/// </summary>
		private XlsCrt Crt
		{
			get
			{
				return m_XlsReport.XlsCrtR;
			}
		}

		/// <summary>
		/// 文字列
		/// </summary>
		public string Str
		{
			set
			{
				Crt.Str = value;
				// ErrorNo is read right after the assignment, so SetError sees the code this write
				// produced and not one from a later call.
				m_XlsReport.SetError(Crt.ErrorNo);
			}
			get
			{
				string ss = Crt.Str;
				m_XlsReport.SetError(Crt.ErrorNo);
				return ss;
			}
		}

		/// <summary>
		/// 整数値
		/// </summary>
		public int Long
		{
			set
			{
				// Integers are written through the engine's Double property; there is no separate
				// integer path.
				Crt.Double = value;
				m_XlsReport.SetError(Crt.ErrorNo);
			}
			get
			{
				double dd = Crt.Double;
				m_XlsReport.SetError(Crt.ErrorNo);
				// Rounded, not truncated: a stored 2.6 reads back as 3, and with Math.Round's
				// default to-even rounding 2.5 reads back as 2.
				return (int)Math.Round(dd);
			}
		}

		/// <summary>
		/// 実数値
		/// </summary>
		public double Double
		{
			set
			{
				Crt.Double = value;
				m_XlsReport.SetError(Crt.ErrorNo);
			}
			get
			{
				double dd = Crt.Double;
				m_XlsReport.SetError(Crt.ErrorNo);
				return dd;
			}
		}

		/// <summary>
		/// 値（文字列、数値、日付、論理値、null）
		/// </summary>
		public object Value
		{
			set
			{
				Crt.Value = value;
				m_XlsReport.SetError(Crt.ErrorNo);
			}
			get
			{
				object obj = Crt.Value;
				m_XlsReport.SetError(Crt.ErrorNo);
				return obj;
			}
		}

		/// <summary>
		/// 列幅（文字数）
		/// </summary>
		public double ColWidth
		{
			set
			{
				Crt.ColWidth = value;
				m_XlsReport.SetError(Crt.ErrorNo);
			}
			get
			{
				double dd = Crt.ColWidth;
				m_XlsReport.SetError(Crt.ErrorNo);
				return dd;
			}
		}

		/// <summary>
		/// セルの属性
		/// </summary>
		public XlsAttr Attr
		{
			get
			{
				return m_XlsAttr;
			}
		}
	}

	/// <summary>
	/// セルの属性（書式・フォント・配置・罫線・背景色・結合）
	/// </summary>
	public class XlsAttr
	{
		private XlsCreator m_XlsReport;

		public XlsAttr(XlsCreator report)
		{
			m_XlsReport = report;
		}

		private XlsCrt Crt
		{
			get
			{
				return m_XlsReport.XlsCrtR;
			}
		}

		/// <summary>
		/// Every attribute property goes through this pair and passes its own name as the key, so
		/// the engine picks the attribute by string.
		/// </summary>
		private void SetAttr(string strName, object value)
		{
			Crt.SetAttr(strName, value);
			m_XlsReport.SetError(Crt.ErrorNo);
		}

		private object GetAttr(string strName)
		{
			object obj = Crt.GetAttr(strName);
			m_XlsReport.SetError(Crt.ErrorNo);
			return obj;
		}

		/// <summary>
		/// 表示形式（"G/標準" は標準）
		/// </summary>
		public string Format
		{
			set { SetAttr("Format", value); }
			get { return (string)GetAttr("Format"); }
		}

		/// <summary>
		/// フォント名
		/// </summary>
		public string FontName
		{
			set { SetAttr("FontName", value); }
			get { return (string)GetAttr("FontName"); }
		}

		/// <summary>
		/// フォントポイント
		/// </summary>
		public double FontPoint
		{
			set { SetAttr("FontPoint", value); }
			// A null result maps to 0 so the unboxing cast never sees null; a boxed value of any
			// other type than double would make the cast throw.
			get { object o = GetAttr("FontPoint"); return o == null ? 0 : (double)o; }
		}

		/// <summary>
		/// フォントスタイル
		/// </summary>
		public xlFontStyle FontStyle
		{
			set { SetAttr("FontStyle", value); }
			// Null maps to 0, which in this flags enum means no style bits are set.
			get { object o = GetAttr("FontStyle"); return o == null ? 0 : (xlFontStyle)o; }
		}

		/// <summary>
		/// 横位置
		/// </summary>
		public xlPosHorz PosHorz
		{
			set { SetAttr("PosHorz", value); }
			// Null maps to 0, which equals xlPosHorzGen.
			get { object o = GetAttr("PosHorz"); return o == null ? 0 : (xlPosHorz)o; }
		}

		/// <summary>
		/// 縦位置
		/// </summary>
		public xlPosVert PosVert
		{
			set { SetAttr("PosVert", value); }
			// Null maps to 0, which equals Top.
			get { object o = GetAttr("PosVert"); return o == null ? 0 : (xlPosVert)o; }
		}

		/// <summary>
		/// 文字の向き
		/// </summary>
		public xlPosTurn PosTurn
		{
			set { SetAttr("PosTurn", value); }
			get { object o = GetAttr("PosTurn"); return o == null ? 0 : (xlPosTurn)o; }
		}

		/// <summary>
		/// 折り返して全体を表示
		/// </summary>
		public bool OverReturn
		{
			set { SetAttr("OverReturn", value); }
			// Null reads as false; only a boxed true reads as true.
			get { object o = GetAttr("OverReturn"); return o != null && (bool)o; }
		}

		/// <summary>
		/// 縮小して全体を表示
		/// </summary>
		public bool Fit
		{
			set { SetAttr("Fit", value); }
			get { object o = GetAttr("Fit"); return o != null && (bool)o; }
		}

		/// <summary>
		/// セルの結合
		/// </summary>
		public bool Joint
		{
			set { SetAttr("Joint", value); }
			get { object o = GetAttr("Joint"); return o != null && (bool)o; }
		}

		/// <summary>
		/// 背景色
		/// </summary>
		public xlColor BackColor
		{
			set { SetAttr("BackColor", value); }
			get { object o = GetAttr("BackColor"); return o == null ? 0 : (xlColor)o; }
		}

		/// <summary>
		/// 罫線
		/// </summary>
		/// <param name="type">罫線の位置</param>
		/// <param name="line">罫線の種類</param>
		public void Box(xlBoxType type, xlLineStyle line)
		{
			// Borders use a dedicated engine call rather than the named attribute path, but report
			// errors the same way.
			Crt.Box(type, line);
			m_XlsReport.SetError(Crt.ErrorNo);
		}
	}
}
