// Replacement for the XlsCrtR engine, which is not part of this project and can't be had.
// Written from its callers on NPOI (HSSF). This file: rows and columns of the current sheet.
//  - RowInsert / ColumnInsert : insert blank rows / columns, the rest moves down / right.
//  - RowDelete / ColumnDelete : remove rows / columns with their contents, the rest moves up / left.
//  - RowClear / ColumnClear   : release the rows' / columns' formatting (cell styles, height /
//                               width); the contents stay and nothing moves.
//  - RowCopy(sy, dy) / ColumnCopy(sx, dx) : copy row sy / column sx (values, styles, height /
//                               width) over row dy / column dx, and keep it for RowPaste /
//                               ColumnPaste(d), which write it again at d. The source is read from
//                               RefSheet when one is set, else from the current sheet.
using System;
using System.Collections.Generic;
using ExcelCreator;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace XlsCrtR
{
	public partial class XlsCrt
	{
		//--------------------------------------------------
		// 行
		//--------------------------------------------------

		public void RowInsert(int sy, int count)
		{
			if (!CheckBook()) return;
			if (sy < 0 || sy > MaxRow || count < 1)
			{
				m_nErrorNo = xlErrorNo.errInsert;
				return;
			}
			ISheet sheet = m_Book.Sheet;
			int last = sheet.LastRowNum;
			if (sheet.PhysicalNumberOfRows == 0 || sy > last) return;
			try
			{
				// 最終行を越える行は落とす
				for (int r = Math.Max(sy, MaxRow + 1 - count); r <= last; r++)
				{
					IRow row = sheet.GetRow(r);
					if (row != null) sheet.RemoveRow(row);
				}
				last = Math.Min(last, MaxRow - count);
				List<CellRangeAddress> merged = TakeMerged(sheet);
				if (last >= sy)
					sheet.ShiftRows(sy, last, count, true, false);
				PutMerged(sheet, merged, true, sy, count);
			}
			catch
			{
				m_nErrorNo = xlErrorNo.errInsert;
			}
		}

		public void RowDelete(int sy, int count)
		{
			if (!CheckBook()) return;
			if (sy < 0 || sy > MaxRow || count < 1)
			{
				m_nErrorNo = xlErrorNo.errDelete;
				return;
			}
			ISheet sheet = m_Book.Sheet;
			int ey = Math.Min(sy + count - 1, MaxRow);
			try
			{
				List<CellRangeAddress> merged = TakeMerged(sheet);
				for (int r = sy; r <= ey; r++)
				{
					IRow row = sheet.GetRow(r);
					if (row != null) sheet.RemoveRow(row);
				}
				int last = sheet.LastRowNum;
				if (sheet.PhysicalNumberOfRows > 0 && last > ey)
					sheet.ShiftRows(ey + 1, last, -(ey - sy + 1), true, false);
				PutMerged(sheet, merged, true, sy, -(ey - sy + 1));
			}
			catch
			{
				m_nErrorNo = xlErrorNo.errDelete;
			}
		}

		public void RowClear(int sy, int count)
		{
			if (!CheckBook()) return;
			if (sy < 0 || sy > MaxRow || count < 1)
			{
				m_nErrorNo = xlErrorNo.errClear;
				return;
			}
			ISheet sheet = m_Book.Sheet;
			ICellStyle def = m_Book.m_Workbook.GetCellStyleAt(15);
			for (int r = sy; r < sy + count && r <= MaxRow; r++)
			{
				IRow row = sheet.GetRow(r);
				if (row == null) continue;
				if (row.IsFormatted) row.RowStyle = def;
				row.Height = sheet.DefaultRowHeight;
				foreach (ICell cell in row)
					cell.CellStyle = def;
			}
		}

		public void RowCopy(int sy, int dy)
		{
			if (!CheckBook()) return;
			ISheet src = SourceSheet();
			if (src == null || sy < 0 || sy > MaxRow)
			{
				m_nErrorNo = xlErrorNo.errCopy;
				return;
			}
			IRow row = src.GetRow(sy);
			m_Book.m_RowBuffer = new List<CellSnap>();
			m_Book.m_nRowHeight = (row == null) ? (short)-1 : row.Height;
			if (row != null)
			{
				foreach (ICell cell in row)
					m_Book.m_RowBuffer.Add(new CellSnap(cell, cell.ColumnIndex));
			}
			RowPaste(dy);
		}

		public void RowPaste(int dy)
		{
			if (!CheckBook()) return;
			if (m_Book.m_RowBuffer == null || dy < 0 || dy > MaxRow)
			{
				m_nErrorNo = xlErrorNo.errPaste;
				return;
			}
			ISheet sheet = m_Book.Sheet;
			IRow old = sheet.GetRow(dy);
			if (old != null) sheet.RemoveRow(old);
			IRow row = sheet.CreateRow(dy);
			if (m_Book.m_nRowHeight >= 0) row.Height = m_Book.m_nRowHeight;
			foreach (CellSnap snap in m_Book.m_RowBuffer)
				snap.Write(row.CreateCell(snap.m_nPos));
		}

		//--------------------------------------------------
		// 列
		//--------------------------------------------------

		public void ColumnInsert(int sx, int count)
		{
			if (!CheckBook()) return;
			if (sx < 0 || sx > MaxCol || count < 1)
			{
				m_nErrorNo = xlErrorNo.errInsert;
				return;
			}
			ShiftColumns(sx, count);
		}

		public void ColumnDelete(int sx, int count)
		{
			if (!CheckBook()) return;
			if (sx < 0 || sx > MaxCol || count < 1)
			{
				m_nErrorNo = xlErrorNo.errDelete;
				return;
			}
			ShiftColumns(sx, -Math.Min(count, MaxCol + 1 - sx));
		}

		public void ColumnClear(int sx, int count)
		{
			if (!CheckBook()) return;
			if (sx < 0 || sx > MaxCol || count < 1)
			{
				m_nErrorNo = xlErrorNo.errClear;
				return;
			}
			ISheet sheet = m_Book.Sheet;
			ICellStyle def = m_Book.m_Workbook.GetCellStyleAt(15);
			int ex = Math.Min(sx + count - 1, MaxCol);
			for (int c = sx; c <= ex; c++)
				sheet.SetColumnWidth(c, sheet.DefaultColumnWidth * 256);
			foreach (IRow row in Rows(sheet))
			{
				for (int c = sx; c <= ex; c++)
				{
					ICell cell = row.GetCell(c);
					if (cell != null) cell.CellStyle = def;
				}
			}
		}

		public void ColumnCopy(int sx, int dx)
		{
			if (!CheckBook()) return;
			ISheet src = SourceSheet();
			if (src == null || sx < 0 || sx > MaxCol)
			{
				m_nErrorNo = xlErrorNo.errCopy;
				return;
			}
			m_Book.m_ColBuffer = new List<CellSnap>();
			m_Book.m_nColWidth = (int)src.GetColumnWidth(sx);
			foreach (IRow row in Rows(src))
			{
				ICell cell = row.GetCell(sx);
				if (cell != null) m_Book.m_ColBuffer.Add(new CellSnap(cell, row.RowNum));
			}
			ColumnPaste(dx);
		}

		public void ColumnPaste(int dx)
		{
			if (!CheckBook()) return;
			if (m_Book.m_ColBuffer == null || dx < 0 || dx > MaxCol)
			{
				m_nErrorNo = xlErrorNo.errPaste;
				return;
			}
			ISheet sheet = m_Book.Sheet;
			foreach (IRow row in Rows(sheet))
			{
				ICell cell = row.GetCell(dx);
				if (cell != null) row.RemoveCell(cell);
			}
			foreach (CellSnap snap in m_Book.m_ColBuffer)
			{
				IRow row = sheet.GetRow(snap.m_nPos) ?? sheet.CreateRow(snap.m_nPos);
				snap.Write(row.CreateCell(dx));
			}
			sheet.SetColumnWidth(dx, m_Book.m_nColWidth);
		}

		/// <summary>
		/// sx から右の列を n 列ずらす（n > 0 で挿入、n < 0 で sx から -n 列を削除）
		/// </summary>
		private void ShiftColumns(int sx, int n)
		{
			ISheet sheet = m_Book.Sheet;
			foreach (IRow row in Rows(sheet))
			{
				List<CellSnap> cells = new List<CellSnap>();
				List<ICell> remove = new List<ICell>();
				foreach (ICell cell in row)
				{
					if (cell.ColumnIndex < sx) continue;
					remove.Add(cell);
					int nNew = cell.ColumnIndex + n;
					if (n < 0 && cell.ColumnIndex < sx - n) continue;		// 削除する列
					if (nNew > MaxCol) continue;						// はみ出す列
					cells.Add(new CellSnap(cell, nNew));
				}
				foreach (ICell cell in remove)
					row.RemoveCell(cell);
				foreach (CellSnap snap in cells)
					snap.Write(row.CreateCell(snap.m_nPos));
			}

			// 列幅
			int[] widths = new int[MaxCol + 1];
			for (int c = 0; c <= MaxCol; c++) widths[c] = (int)sheet.GetColumnWidth(c);
			for (int c = sx; c <= MaxCol; c++)
			{
				int from = c - n;
				sheet.SetColumnWidth(c, (from >= sx && from <= MaxCol) ? widths[from] : sheet.DefaultColumnWidth * 256);
			}

			// 結合セル
			PutMerged(sheet, TakeMerged(sheet), false, sx, n);
		}

		/// <summary>
		/// シートの結合セルをすべて外して返す（NPOI の行ずらしに結合セルを任せないため）
		/// </summary>
		private static List<CellRangeAddress> TakeMerged(ISheet sheet)
		{
			List<CellRangeAddress> merged = new List<CellRangeAddress>();
			for (int i = sheet.NumMergedRegions - 1; i >= 0; i--)
			{
				merged.Add(sheet.GetMergedRegion(i));
				sheet.RemoveMergedRegion(i);
			}
			merged.Reverse();
			return merged;
		}

		/// <summary>
		/// 行（bRow）または列の s から n ずらした（n &lt; 0 は s から -n を削除した）位置で結合セルを戻す
		/// </summary>
		private static void PutMerged(ISheet sheet, List<CellRangeAddress> merged, bool bRow, int s, int n)
		{
			int nMax = bRow ? MaxRow : MaxCol;
			foreach (CellRangeAddress a in merged)
			{
				int f = bRow ? a.FirstRow : a.FirstColumn;
				int l = bRow ? a.LastRow : a.LastColumn;
				if (l >= s)
				{
					if (n > 0)
					{
						if (f >= s) f += n;
						l += n;
					}
					else
					{
						int de = s - n - 1;							// 削除する最後の位置
						f = (f < s) ? f : (f > de) ? f + n : s;
						l = (l > de) ? l + n : s - 1;
					}
				}
				if (l > nMax) l = nMax;
				if (f > l || f > nMax) continue;
				CellRangeAddress b = bRow ? new CellRangeAddress(f, l, a.FirstColumn, a.LastColumn) : new CellRangeAddress(a.FirstRow, a.LastRow, f, l);
				if (b.NumberOfCells > 1)
					sheet.AddMergedRegion(b);
			}
		}

		private static List<IRow> Rows(ISheet sheet)
		{
			List<IRow> rows = new List<IRow>();
			for (int r = 0; r <= sheet.LastRowNum; r++)
			{
				IRow row = sheet.GetRow(r);
				if (row != null) rows.Add(row);
			}
			return rows;
		}

		/// <summary>
		/// 行・列コピーの参照元シート
		/// </summary>
		private ISheet SourceSheet()
		{
			if (string.IsNullOrEmpty(m_Book.m_strRefSheet))
				return m_Book.Sheet;
			return m_Book.m_Workbook.GetSheet(m_Book.m_strRefSheet);
		}
	}

	/// <summary>
	/// セル一つ分の値とスタイル（同じブックの中で写すため）
	/// </summary>
	internal class CellSnap
	{
		public int m_nPos;
		private CellType m_nType;
		private double m_dblValue;
		private IRichTextString m_strValue;
		private bool m_bValue;
		private byte m_nError;
		private string m_strFormula;
		private short m_nStyle;		// スタイル番号（ブックを読み直しても変わらない）

		public CellSnap(ICell cell, int nPos)
		{
			m_nPos = nPos;
			m_nType = cell.CellType;
			m_nStyle = cell.CellStyle.Index;
			switch (m_nType)
			{
				case CellType.Numeric: m_dblValue = cell.NumericCellValue; break;
				case CellType.String: m_strValue = cell.RichStringCellValue; break;
				case CellType.Boolean: m_bValue = cell.BooleanCellValue; break;
				case CellType.Error: m_nError = cell.ErrorCellValue; break;
				case CellType.Formula: m_strFormula = cell.CellFormula; break;
			}
		}

		public void Write(ICell cell)
		{
			cell.CellStyle = cell.Sheet.Workbook.GetCellStyleAt(m_nStyle);
			switch (m_nType)
			{
				case CellType.Numeric: cell.SetCellValue(m_dblValue); break;
				case CellType.String: cell.SetCellValue(m_strValue); break;
				case CellType.Boolean: cell.SetCellValue(m_bValue); break;
				case CellType.Error: cell.SetCellErrorValue(m_nError); break;
				case CellType.Formula:
					try { cell.SetCellFormula(m_strFormula); }
					catch { cell.SetBlank(); }
					break;
			}
		}
	}
}
