// Replacement for the XlsCrtR engine, which is not part of this project and can't be had.
// Written from its callers on NPOI (HSSF). This file: selecting cells (Pos / Cell and their Off
// forms), values, column width and cell attributes (what ExcelCreator.XlsCell / XlsAttr call).
//
// Selection:
//  - Pos(sx, sy[, ex, ey])    : the cell / the rectangle (sx, sy)-(ex, ey) (0-based column, row).
//  - PosOff(sx, sy, ex, ey)   : the rectangle from (sx, sy) whose end is given as an offset:
//                               (sx, sy)-(sx + ex, sy + ey).
//  - Cell(cell)               : an address ("B3", "B3:D5"), else a template variable (see
//                               XlsCrtName.cs), else a defined name (its first area).
//  - Cell(cell, cx, cy)       : that cell moved by cx columns and cy rows.
//  - CellOff(cell, cx, cy)    : the rectangle from that cell to the cell cx columns / cy rows away.
// Writes go to every cell of the selection, reads come from its top-left cell.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using ExcelCreator;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace XlsCrtR
{
	public partial class XlsCrt
	{
		private static readonly Regex s_rxAddress = new Regex(@"^\$?([A-Za-z]{1,2})\$?([0-9]{1,5})(?::\$?([A-Za-z]{1,2})\$?([0-9]{1,5}))?$");

		//--------------------------------------------------
		// 選択
		//--------------------------------------------------

		public void get_Pos(int sx, int sy)
		{
			Select(sx, sy, sx, sy, null);
		}

		public void get_Pos(int sx, int sy, int ex, int ey)
		{
			Select(sx, sy, ex, ey, null);
		}

		public void get_PosOff(int sx, int sy, int ex, int ey)
		{
			Select(sx, sy, sx + ex, sy + ey, null);
		}

		public void get_Cell(string cell)
		{
			int sx, sy, ex, ey;
			string strVar;
			if (FindCell(cell, out sx, out sy, out ex, out ey, out strVar))
				Select(sx, sy, ex, ey, strVar);
		}

		public void get_Cell(string cell, int cx, int cy)
		{
			int sx, sy, ex, ey;
			string strVar;
			if (FindCell(cell, out sx, out sy, out ex, out ey, out strVar))
				Select(sx + cx, sy + cy, sx + cx, sy + cy, null);
		}

		public void get_CellOff(string cell, int cx, int cy)
		{
			int sx, sy, ex, ey;
			string strVar;
			if (FindCell(cell, out sx, out sy, out ex, out ey, out strVar))
				Select(sx, sy, sx + cx, sy + cy, null);
		}

		private void Select(int sx, int sy, int ex, int ey, string strVar)
		{
			if (!CheckBook()) return;
			if (ex < sx) { int t = sx; sx = ex; ex = t; }
			if (ey < sy) { int t = sy; sy = ey; ey = t; }
			m_Book.m_nSelError = xlErrorNo.errLocate;
			if (!CheckRange(sx, sy, ex, ey)) return;
			m_Book.m_nSelError = xlErrorNo.errNoError;
			m_Book.m_sx = sx;
			m_Book.m_sy = sy;
			m_Book.m_ex = ex;
			m_Book.m_ey = ey;
			m_Book.m_strVarName = strVar;
		}

		/// <summary>
		/// セル範囲が選ばれているか確かめる（選べなかったときはそのエラー）
		/// </summary>
		private bool CheckSel()
		{
			if (!CheckBook()) return false;
			if (m_Book.m_nSelError != xlErrorNo.errNoError)
			{
				m_nErrorNo = m_Book.m_nSelError;
				return false;
			}
			return true;
		}

		private bool CheckRange(int sx, int sy, int ex, int ey)
		{
			if (sx < 0 || sy < 0 || ex > MaxCol || ey > MaxRow || sx > ex || sy > ey)
			{
				m_nErrorNo = xlErrorNo.errLocate;
				return false;
			}
			return true;
		}

		/// <summary>
		/// アドレス・変数・名前からセル範囲を求める
		/// </summary>
		private bool FindCell(string cell, out int sx, out int sy, out int ex, out int ey, out string strVar)
		{
			sx = sy = ex = ey = 0;
			strVar = null;
			if (!CheckBook()) return false;
			if (string.IsNullOrEmpty(cell))
			{
				m_nErrorNo = m_Book.m_nSelError = xlErrorNo.errLocate;
				return false;
			}
			Match m = s_rxAddress.Match(cell);
			if (m.Success)
			{
				sx = ColumnIndex(m.Groups[1].Value);
				sy = int.Parse(m.Groups[2].Value) - 1;
				ex = m.Groups[3].Success ? ColumnIndex(m.Groups[3].Value) : sx;
				ey = m.Groups[4].Success ? int.Parse(m.Groups[4].Value) - 1 : sy;
				return true;
			}
			CellPositions cp;
			if (FindVar(VarName(cell), 0, out cp))
			{
				sx = cp.sx; sy = cp.sy; ex = cp.ex; ey = cp.ey;
				strVar = cp.name;
				return true;
			}
			List<System.Drawing.Rectangle> areas = NameAreas(cell);
			if (areas != null && areas.Count > 0)
			{
				System.Drawing.Rectangle r = areas[0];
				sx = r.X; sy = r.Y;
				ex = r.Width;
				ey = (r.Height == -1) ? MaxRow : r.Height;
				return true;
			}
			m_nErrorNo = xlErrorNo.errVarPoint;
			m_Book.m_nSelError = xlErrorNo.errVarPoint;
			return false;
		}

		private static int ColumnIndex(string strCol)
		{
			int n = 0;
			foreach (char c in strCol.ToUpperInvariant())
				n = n * 26 + (c - 'A' + 1);
			return n - 1;
		}

		/// <summary>
		/// 選択範囲のセル（無ければ作る）
		/// </summary>
		private IEnumerable<ICell> RangeCells()
		{
			ISheet sheet = m_Book.Sheet;
			for (int r = m_Book.m_sy; r <= m_Book.m_ey; r++)
			{
				IRow row = sheet.GetRow(r) ?? sheet.CreateRow(r);
				for (int c = m_Book.m_sx; c <= m_Book.m_ex; c++)
				{
					yield return row.GetCell(c) ?? row.CreateCell(c);
				}
			}
		}

		private ICell TopLeft()
		{
			IRow row = m_Book.Sheet.GetRow(m_Book.m_sy);
			return (row == null) ? null : row.GetCell(m_Book.m_sx);
		}

		//--------------------------------------------------
		// 値
		//--------------------------------------------------

		internal string Str
		{
			set
			{
				if (!CheckSel()) return;
				if (InsertIntoVar(value ?? "")) return;
				foreach (ICell cell in RangeCells())
				{
					if (value == null) cell.SetBlank();
					else cell.SetCellValue(value);
				}
			}
			get
			{
				if (!CheckSel()) return "";
				ICell cell = TopLeft();
				if (cell == null) return "";
				CellType t = (cell.CellType == CellType.Formula) ? cell.CachedFormulaResultType : cell.CellType;
				switch (t)
				{
					case CellType.String:
						return cell.StringCellValue;
					case CellType.Numeric:
					case CellType.Boolean:
						return new DataFormatter(CultureInfo.InvariantCulture).FormatCellValue(cell, null).Trim();
					default:
						return "";
				}
			}
		}

		internal double Double
		{
			set
			{
				if (!CheckSel()) return;
				if (InsertIntoVar(value.ToString(CultureInfo.InvariantCulture))) return;
				foreach (ICell cell in RangeCells())
					cell.SetCellValue(value);
			}
			get
			{
				if (!CheckSel()) return 0;
				ICell cell = TopLeft();
				if (cell == null) return 0;
				CellType t = (cell.CellType == CellType.Formula) ? cell.CachedFormulaResultType : cell.CellType;
				double dd;
				if (t == CellType.Numeric) return cell.NumericCellValue;
				if (t == CellType.String && double.TryParse(cell.StringCellValue, NumberStyles.Any, CultureInfo.InvariantCulture, out dd)) return dd;
				return 0;
			}
		}

		/// <summary>
		/// 値。文字列・数値（整数・実数・decimal）・日付・論理値・null を受け付ける。
		/// 日付は標準書式のセルならば yyyy/m/d の書式を付ける。
		/// </summary>
		internal object Value
		{
			set
			{
				if (!CheckSel()) return;
				if (value != null && !(value is string) && !(value is DateTime) && !(value is bool) && !(value is IConvertible))
				{
					m_nErrorNo = xlErrorNo.errDataCat;
					return;
				}
				if (value == null || value is string)
				{
					Str = (string)value;
					return;
				}
				if (value is bool)
				{
					if (InsertIntoVar(value.ToString())) return;
					foreach (ICell cell in RangeCells())
						cell.SetCellValue((bool)value);
					return;
				}
				if (value is DateTime)
				{
					DateTime dt = (DateTime)value;
					if (InsertIntoVar(dt.ToString("yyyy/MM/dd"))) return;
					foreach (ICell cell in RangeCells())
					{
						cell.SetCellValue(dt);
						if (cell.CellStyle.DataFormat == 0)
							SetStyle(cell, "Format=yyyy/m/d", s => s.DataFormat = m_Book.m_Workbook.CreateDataFormat().GetFormat("yyyy/m/d"));
					}
					return;
				}
				double dd;
				try
				{
					dd = Convert.ToDouble(value, CultureInfo.InvariantCulture);
				}
				catch
				{
					m_nErrorNo = xlErrorNo.errDataCat;
					return;
				}
				Double = dd;
			}
			get
			{
				if (!CheckSel()) return null;
				ICell cell = TopLeft();
				if (cell == null) return null;
				CellType t = (cell.CellType == CellType.Formula) ? cell.CachedFormulaResultType : cell.CellType;
				switch (t)
				{
					case CellType.String:
						return cell.StringCellValue;
					case CellType.Numeric:
						if (DateUtil.IsCellDateFormatted(cell)) return cell.DateCellValue;
						return cell.NumericCellValue;
					case CellType.Boolean:
						return cell.BooleanCellValue;
					default:
						return null;
				}
			}
		}

		/// <summary>
		/// 列幅（文字数。最大数字幅 7 ピクセル・余白 5 ピクセルとして .xls の幅へ換算）
		/// </summary>
		internal double ColWidth
		{
			set
			{
				if (!CheckSel()) return;
				if (value < 0 || value > 255)
				{
					m_nErrorNo = xlErrorNo.errParam;
					return;
				}
				int nWidth = (value == 0) ? 0 : (int)Math.Truncate((value * 7 + 5) / 7 * 256);
				for (int c = m_Book.m_sx; c <= m_Book.m_ex; c++)
					m_Book.Sheet.SetColumnWidth(c, Math.Min(nWidth, 255 * 256));
			}
			get
			{
				if (!CheckSel()) return 0;
				int nWidth = (int)m_Book.Sheet.GetColumnWidth(m_Book.m_sx);
				if (nWidth == 0) return 0;
				return Math.Truncate((nWidth / 256.0 * 7 - 5) / 7 * 100 + 0.5) / 100;
			}
		}

		/// <summary>
		/// 変数で選び VarInsertMode が Insert のとき、セル文字列中の変数だけを置き換える
		/// </summary>
		private bool InsertIntoVar(string strValue)
		{
			if (m_nVarInsertMode != xlVarInsertMode.Insert || m_Book.m_strVarName == null)
				return false;
			foreach (ICell cell in RangeCells())
			{
				if (cell.CellType == CellType.String)
					cell.SetCellValue(s_rxVar.Replace(cell.StringCellValue, mm => mm.Groups[1].Value == m_Book.m_strVarName ? strValue : mm.Value));
			}
			return true;
		}

		//--------------------------------------------------
		// 属性
		//--------------------------------------------------

		/// <summary>
		/// 選択範囲の全セルの属性を変える（名前は XlsAttr のプロパティ名）
		/// </summary>
		internal void SetAttr(string strName, object value)
		{
			if (!CheckSel()) return;
			HSSFWorkbook wb = m_Book.m_Workbook;
			string key = strName + "=" + Convert.ToString(value, CultureInfo.InvariantCulture);
			Action<ICellStyle> apply;
			switch (strName)
			{
				case "Format":
					string fmt = (string)value;
					short nFormat = (string.IsNullOrEmpty(fmt) || fmt == "G/標準") ? (short)0 : wb.CreateDataFormat().GetFormat(fmt);
					apply = s => s.DataFormat = nFormat;
					break;
				case "FontName":
					if (string.IsNullOrEmpty((string)value)) { m_nErrorNo = xlErrorNo.errParam; return; }
					apply = s => SetFont(s, f => f.Name = (string)value);
					break;
				case "FontPoint":
					double pt = (double)value;
					if (pt < 1 || pt > 409) { m_nErrorNo = xlErrorNo.errParam; return; }
					apply = s => SetFont(s, f => f.Height = (short)Math.Round(pt * 20));
					break;
				case "FontStyle":
					bool bBold = (((xlFontStyle)value) & xlFontStyle.Bold) != 0;
					apply = s => SetFont(s, f => f.Bold = bBold);
					break;
				case "PosHorz":
					HorizontalAlignment ha;
					switch ((xlPosHorz)value)
					{
						case xlPosHorz.xlLeft: ha = HorizontalAlignment.Left; break;
						case xlPosHorz.xlCenter: ha = HorizontalAlignment.Center; break;
						case xlPosHorz.xlRight: ha = HorizontalAlignment.Right; break;
						default: ha = HorizontalAlignment.General; break;
					}
					apply = s => s.Alignment = ha;
					break;
				case "PosVert":
					VerticalAlignment va = ((xlPosVert)value == xlPosVert.Center) ? VerticalAlignment.Center : VerticalAlignment.Top;
					apply = s => s.VerticalAlignment = va;
					break;
				case "PosTurn":
					short nRot = ((xlPosTurn)value == xlPosTurn.Vertical) ? (short)0xFF : ((xlPosTurn)value == xlPosTurn.Up45) ? (short)45 : (short)0;
					apply = s => s.Rotation = nRot;
					break;
				case "OverReturn":
					apply = s => s.WrapText = (bool)value;
					break;
				case "Fit":
					apply = s => s.ShrinkToFit = (bool)value;
					break;
				case "BackColor":
					short nColor = (short)(xlColor)value;
					apply = s =>
					{
						if (nColor == 0)
						{
							s.FillPattern = FillPattern.NoFill;
						}
						else
						{
							s.FillForegroundColor = nColor;
							s.FillPattern = FillPattern.SolidForeground;
						}
					};
					break;
				case "Joint":
					Joint((bool)value);
					return;
				default:
					m_nErrorNo = xlErrorNo.errAttr;
					return;
			}
			foreach (ICell cell in RangeCells())
				SetStyle(cell, key, apply);
		}

		/// <summary>
		/// 選択範囲の左上セルの属性
		/// </summary>
		internal object GetAttr(string strName)
		{
			if (!CheckSel()) return null;
			ICell cell = TopLeft();
			ICellStyle s = (cell == null) ? m_Book.m_Workbook.GetCellStyleAt(0) : cell.CellStyle;
			IFont f = s.GetFont(m_Book.m_Workbook);
			switch (strName)
			{
				case "Format": return s.GetDataFormatString();
				case "FontName": return f.FontName;
				case "FontPoint": return f.FontHeight / 20.0;
				case "FontStyle": return f.IsBold ? xlFontStyle.Bold : (xlFontStyle)0;
				case "PosHorz":
					switch (s.Alignment)
					{
						case HorizontalAlignment.Left: return xlPosHorz.xlLeft;
						case HorizontalAlignment.Center: return xlPosHorz.xlCenter;
						case HorizontalAlignment.Right: return xlPosHorz.xlRight;
						default: return xlPosHorz.xlPosHorzGen;
					}
				case "PosVert": return (s.VerticalAlignment == VerticalAlignment.Center) ? xlPosVert.Center : xlPosVert.Top;
				case "PosTurn": return (s.Rotation == 0xFF) ? xlPosTurn.Vertical : (s.Rotation == 45) ? xlPosTurn.Up45 : (xlPosTurn)0;
				case "OverReturn": return s.WrapText;
				case "Fit": return s.ShrinkToFit;
				case "BackColor": return (s.FillPattern == FillPattern.NoFill) ? (xlColor)0 : (xlColor)s.FillForegroundColor;
				case "Joint":
					foreach (CellRangeAddress a in m_Book.Sheet.MergedRegions)
						if (a.IsInRange(m_Book.m_sy, m_Book.m_sx)) return true;
					return false;
			}
			m_nErrorNo = xlErrorNo.errAttr;
			return null;
		}

		/// <summary>
		/// 罫線。外枠・各辺・内側の横線・内側の縦線・格子を選択範囲に引く。
		/// </summary>
		internal void Box(xlBoxType type, xlLineStyle line)
		{
			if (!CheckSel()) return;
			if ((int)line < 0 || (int)line > 13 || (int)type < 0 || (int)type > 7)
			{
				m_nErrorNo = xlErrorNo.errParam;
				return;
			}
			BorderStyle bs = (BorderStyle)line;
			ISheet sheet = m_Book.Sheet;
			for (int r = m_Book.m_sy; r <= m_Book.m_ey; r++)
			{
				for (int c = m_Book.m_sx; c <= m_Book.m_ex; c++)
				{
					bool bL = false, bR = false, bT = false, bB = false;
					bool bFirstC = (c == m_Book.m_sx), bLastC = (c == m_Book.m_ex);
					bool bFirstR = (r == m_Book.m_sy), bLastR = (r == m_Book.m_ey);
					switch (type)
					{
						case xlBoxType.Box: bL = bFirstC; bR = bLastC; bT = bFirstR; bB = bLastR; break;
						case xlBoxType.Left: bL = bFirstC; break;
						case xlBoxType.Right: bR = bLastC; break;
						case xlBoxType.Top: bT = bFirstR; break;
						case xlBoxType.Bottom: bB = bLastR; break;
						case xlBoxType.Horizontal: bT = !bFirstR; bB = !bLastR; break;
						case xlBoxType.Vertical: bL = !bFirstC; bR = !bLastC; break;
						case xlBoxType.Grid: bL = bR = bT = bB = true; break;
					}
					if (!(bL || bR || bT || bB)) continue;
					IRow row = sheet.GetRow(r) ?? sheet.CreateRow(r);
					ICell cell = row.GetCell(c) ?? row.CreateCell(c);
					string key = "Box=" + (bL ? "L" : "") + (bR ? "R" : "") + (bT ? "T" : "") + (bB ? "B" : "") + (int)line;
					SetStyle(cell, key, s =>
					{
						short nBlack = IndexedColors.Black.Index;
						if (bL) { s.BorderLeft = bs; s.LeftBorderColor = nBlack; }
						if (bR) { s.BorderRight = bs; s.RightBorderColor = nBlack; }
						if (bT) { s.BorderTop = bs; s.TopBorderColor = nBlack; }
						if (bB) { s.BorderBottom = bs; s.BottomBorderColor = nBlack; }
					});
				}
			}
		}

		/// <summary>
		/// セルの結合（true）・解除（false）。範囲に掛かる既存の結合は解除する。
		/// </summary>
		private void Joint(bool bJoint)
		{
			ISheet sheet = m_Book.Sheet;
			CellRangeAddress target = new CellRangeAddress(m_Book.m_sy, m_Book.m_ey, m_Book.m_sx, m_Book.m_ex);
			for (int i = sheet.NumMergedRegions - 1; i >= 0; i--)
			{
				if (sheet.GetMergedRegion(i).Intersects(target))
					sheet.RemoveMergedRegion(i);
			}
			if (bJoint && (m_Book.m_sx != m_Book.m_ex || m_Book.m_sy != m_Book.m_ey))
				sheet.AddMergedRegion(target);
		}

		/// <summary>
		/// セルのスタイルを、今のスタイルに apply を施したものにする（同じ変更は同じスタイルを使う）
		/// </summary>
		private void SetStyle(ICell cell, string key, Action<ICellStyle> apply)
		{
			HSSFWorkbook wb = m_Book.m_Workbook;
			string cacheKey = cell.CellStyle.Index + "|" + key;
			short nIndex;
			if (!m_Book.m_StyleCache.TryGetValue(cacheKey, out nIndex))
			{
				ICellStyle style = wb.CreateCellStyle();
				style.CloneStyleFrom(cell.CellStyle);
				apply(style);
				nIndex = style.Index;
				m_Book.m_StyleCache[cacheKey] = nIndex;
			}
			cell.CellStyle = wb.GetCellStyleAt(nIndex);
		}

		/// <summary>
		/// 変更するフォントの内容
		/// </summary>
		private class FontSpec
		{
			public string Name;
			public short Height;		// 1/20 ポイント
			public bool Bold;
		}

		/// <summary>
		/// スタイルのフォントを、今のフォントに change を施したものにする（同じフォントがあれば使う）
		/// </summary>
		private void SetFont(ICellStyle style, Action<FontSpec> change)
		{
			HSSFWorkbook wb = m_Book.m_Workbook;
			IFont cur = wb.GetFontAt(style.FontIndex);
			FontSpec spec = new FontSpec();
			spec.Name = cur.FontName;
			spec.Height = (short)cur.FontHeight;
			spec.Bold = cur.IsBold;
			change(spec);
			IFont f = wb.FindFont(spec.Bold, cur.Color, spec.Height, spec.Name, cur.IsItalic, cur.IsStrikeout, cur.TypeOffset, cur.Underline);
			if (f == null)
			{
				f = wb.CreateFont();
				f.FontName = spec.Name;
				f.FontHeight = spec.Height;
				f.IsBold = spec.Bold;
				f.IsItalic = cur.IsItalic;
				f.IsStrikeout = cur.IsStrikeout;
				f.Color = cur.Color;
				f.TypeOffset = cur.TypeOffset;
				f.Underline = cur.Underline;
				f.Charset = cur.Charset;
			}
			style.SetFont(f);
		}
	}
}
