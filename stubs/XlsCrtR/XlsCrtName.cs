// Replacement for the XlsCrtR engine, which is not part of this project and can't be had.
// Written from its callers on NPOI (HSSF). This file: defined names (range names), template
// variables, merged cells and the used area of a sheet.
//
// Range rectangles between XlsCreator and this engine: X = sx, Y = sy, Width = ex, Height = ey;
// a whole column is Y = 0, Height = -1; a whole row is X = 0, Width = 255.
//
// Template variables: a template marks a variable by a cell whose text holds "##name" (name:
// letters, digits, '_', also Japanese), e.g. "##title" or "合計 ##total 円". GetVarNames lists
// them on the current sheet, Cell("##name") or Cell("name") selects the first cell that still
// holds it (so a value written over it moves the next Cell("name") on to the next occurrence),
// GetVarNamePos(name, n) gives the n-th (0-based) occurrence, VarCheck(name) tells whether the
// sheet holds it. With VarInsertMode = Insert only the "##name" part of the text is replaced.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;
using ExcelCreator;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace XlsCrtR
{
	public partial class XlsCrt
	{
		private static readonly Regex s_rxVar = new Regex(@"##(\w+)");
		private static readonly Regex s_rxArea = new Regex(@"^\$?([A-Za-z]{1,2})?\$?([0-9]{1,5})?(?::\$?([A-Za-z]{1,2})?\$?([0-9]{1,5})?)?$");
		private static readonly string[] s_BuiltinNames = { "Consolidate_Area", "Auto_Open", "Auto_Close", "Extract", "Database",
			"Criteria", "Print_Area", "Print_Titles", "Recorder", "Data_Form", "Auto_Activate", "Auto_Deactivate", "Sheet_Title", "_FilterDatabase" };

		//--------------------------------------------------
		// 名前
		//--------------------------------------------------

		/// <summary>
		/// ブックの名前（組み込みの名前を除く）
		/// </summary>
		public Array RangeNames()
		{
			if (!CheckBook()) return null;
			List<string> names = new List<string>();
			foreach (IName n in m_Book.m_Workbook.GetAllNames())
			{
				if (!IsBuiltin(n) && !names.Contains(n.NameName))
					names.Add(n.NameName);
			}
			return names.ToArray();
		}

		/// <summary>
		/// 名前のセル範囲（範囲ごとの矩形）
		/// </summary>
		public Array NameRangePos(string name)
		{
			if (!CheckBook()) return null;
			List<Rectangle> areas = NameAreas(name);
			if (areas == null)
			{
				m_nErrorNo = xlErrorNo.errVarPoint;
				return null;
			}
			return areas.ToArray();
		}

		/// <summary>
		/// 名前の先頭のセル（Width = 列、Height = 行）
		/// </summary>
		public Size get_NamePos(string name)
		{
			if (!CheckBook()) return new Size(-1, -1);
			List<Rectangle> areas = NameAreas(name);
			if (areas == null || areas.Count == 0)
			{
				m_nErrorNo = xlErrorNo.errVarPoint;
				return new Size(-1, -1);
			}
			return new Size(areas[0].X, areas[0].Y);
		}

		/// <summary>
		/// 名前へ処理対象シートのセル範囲を加える（名前が無ければ作る）
		/// </summary>
		public void AppendRange(string name, Rectangle rect)
		{
			if (!CheckBook()) return;
			if (!CheckRect(rect)) return;
			List<Rectangle> areas = NameAreas(name);
			if (areas == null)
			{
				if (!CheckName(name)) return;
				areas = new List<Rectangle>();
			}
			areas.Add(rect);
			WriteName(name, areas);
		}

		/// <summary>
		/// 名前のセル範囲 rect を modifyRect に変える
		/// </summary>
		public void ModifyRange(string name, Rectangle rect, Rectangle modifyRect)
		{
			if (!CheckBook()) return;
			List<Rectangle> areas = NameAreas(name);
			if (areas == null)
			{
				m_nErrorNo = xlErrorNo.errVarPoint;
				return;
			}
			int i = areas.IndexOf(rect);
			if (i < 0 || !CheckRect(modifyRect))
			{
				m_nErrorNo = xlErrorNo.errLocate;
				return;
			}
			areas[i] = modifyRect;
			WriteName(name, areas);
		}

		/// <summary>
		/// 名前からセル範囲 rect を除く（範囲が無くなれば名前も消す）
		/// </summary>
		public void DeleteRange(string name, Rectangle rect)
		{
			if (!CheckBook()) return;
			List<Rectangle> areas = NameAreas(name);
			if (areas == null)
			{
				m_nErrorNo = xlErrorNo.errVarPoint;
				return;
			}
			if (!areas.Remove(rect))
			{
				m_nErrorNo = xlErrorNo.errLocate;
				return;
			}
			WriteName(name, areas);
		}

		/// <summary>
		/// 名前を消す（index = -2）、または index 番目（0 起点）のセル範囲を除く
		/// </summary>
		public void DeleteName(string name, int index)
		{
			if (!CheckBook()) return;
			List<Rectangle> areas = NameAreas(name);
			if (areas == null)
			{
				m_nErrorNo = xlErrorNo.errVarPoint;
				return;
			}
			if (index == -2)
			{
				areas.Clear();
			}
			else if (index < 0 || index >= areas.Count)
			{
				m_nErrorNo = xlErrorNo.errParam;
				return;
			}
			else
			{
				areas.RemoveAt(index);
			}
			WriteName(name, areas);
		}

		private static bool IsBuiltin(IName n)
		{
			return Array.IndexOf(s_BuiltinNames, n.NameName) >= 0 || n.IsFunctionName;
		}

		private IName GetName(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			foreach (IName n in m_Book.m_Workbook.GetAllNames())
			{
				if (!IsBuiltin(n) && string.Equals(n.NameName, name, StringComparison.OrdinalIgnoreCase))
					return n;
			}
			return null;
		}

		private bool CheckName(string name)
		{
			if (string.IsNullOrEmpty(name) || !Regex.IsMatch(name, @"^[\p{L}_\\][\p{L}\p{N}_.]*$") || s_rxAddress.IsMatch(name))
			{
				m_nErrorNo = xlErrorNo.errParam;
				return false;
			}
			return true;
		}

		private bool CheckRect(Rectangle r)
		{
			if (r.Height == -1)
				return CheckRange(r.X, 0, r.Width, 0);
			return CheckRange(r.X, r.Y, r.Width, r.Height);
		}

		/// <summary>
		/// 名前のセル範囲を矩形の並びで返す（名前が無ければ null）
		/// </summary>
		private List<Rectangle> NameAreas(string name)
		{
			IName n = GetName(name);
			if (n == null) return null;
			List<Rectangle> areas = new List<Rectangle>();
			string formula = n.RefersToFormula ?? "";
			foreach (string part in SplitFormula(formula))
			{
				string a = part;
				int k = a.LastIndexOf('!');
				if (k >= 0) a = a.Substring(k + 1);
				Match m = s_rxArea.Match(a.Trim());
				if (!m.Success) continue;
				bool bCol = m.Groups[1].Success, bRow = m.Groups[2].Success;
				int sx = bCol ? ColumnIndex(m.Groups[1].Value) : 0;
				int sy = bRow ? int.Parse(m.Groups[2].Value) - 1 : 0;
				int ex = m.Groups[3].Success ? ColumnIndex(m.Groups[3].Value) : (bCol ? sx : MaxCol);
				int ey = m.Groups[4].Success ? int.Parse(m.Groups[4].Value) - 1 : (bRow ? sy : -1);
				if (!bCol) { sx = 0; ex = MaxCol; }			// 行全体
				if (!bRow) { sy = 0; ey = -1; }				// 列全体
				areas.Add(new Rectangle(sx, sy, ex, ey));
			}
			return areas;
		}

		private static List<string> SplitFormula(string formula)
		{
			List<string> parts = new List<string>();
			StringBuilder sb = new StringBuilder();
			bool bQuote = false;
			foreach (char c in formula)
			{
				if (c == '\'') bQuote = !bQuote;
				if (c == ',' && !bQuote)
				{
					parts.Add(sb.ToString());
					sb.Length = 0;
				}
				else sb.Append(c);
			}
			if (sb.Length > 0) parts.Add(sb.ToString());
			return parts;
		}

		/// <summary>
		/// 名前のセル範囲を書き込む（処理対象シートへの参照。範囲が無ければ名前を消す）
		/// </summary>
		private void WriteName(string name, List<Rectangle> areas)
		{
			HSSFWorkbook wb = m_Book.m_Workbook;
			IName n = GetName(name);
			if (areas.Count == 0)
			{
				if (n != null) wb.RemoveName(n);
				return;
			}
			string strSheet = "'" + m_Book.Sheet.SheetName.Replace("'", "''") + "'!";
			StringBuilder sb = new StringBuilder();
			foreach (Rectangle r in areas)
			{
				if (sb.Length > 0) sb.Append(',');
				sb.Append(strSheet);
				if (r.Height == -1)
					sb.Append("$" + CellReference.ConvertNumToColString(r.X) + ":$" + CellReference.ConvertNumToColString(r.Width));
				else if (r.X == 0 && r.Width == MaxCol)
					sb.Append("$" + (r.Y + 1) + ":$" + (r.Height + 1));
				else
				{
					sb.Append(new CellReference(r.Y, r.X, true, true).FormatAsString());
					if (r.X != r.Width || r.Y != r.Height)
						sb.Append(":" + new CellReference(r.Height, r.Width, true, true).FormatAsString());
				}
			}
			if (n == null)
			{
				n = wb.CreateName();
				n.NameName = name;
			}
			try
			{
				n.RefersToFormula = sb.ToString();
			}
			catch
			{
				m_nErrorNo = xlErrorNo.errParam;
			}
		}

		//--------------------------------------------------
		// 変数
		//--------------------------------------------------

		private static string VarName(string name)
		{
			if (name == null) return "";
			return name.StartsWith("##") ? name.Substring(2) : name;
		}

		/// <summary>
		/// 処理対象シートの変数（セルごと。結合セルは結合範囲）
		/// </summary>
		private List<CellPositions> ScanVars()
		{
			List<CellPositions> vars = new List<CellPositions>();
			ISheet sheet = m_Book.Sheet;
			for (int r = sheet.FirstRowNum; r <= sheet.LastRowNum; r++)
			{
				IRow row = sheet.GetRow(r);
				if (row == null) continue;
				foreach (ICell cell in row)
				{
					if (cell.CellType != CellType.String) continue;
					foreach (Match m in s_rxVar.Matches(cell.StringCellValue))
					{
						CellPositions cp = new CellPositions();
						cp.name = m.Groups[1].Value;
						cp.sx = cp.ex = cell.ColumnIndex;
						cp.sy = cp.ey = r;
						foreach (CellRangeAddress a in sheet.MergedRegions)
						{
							if (a.IsInRange(r, cell.ColumnIndex))
							{
								cp.ex = a.LastColumn;
								cp.ey = a.LastRow;
							}
						}
						vars.Add(cp);
					}
				}
			}
			return vars;
		}

		private bool FindVar(string name, int index, out CellPositions found)
		{
			found = new CellPositions();
			foreach (CellPositions cp in ScanVars())
			{
				if (cp.name == name && index-- == 0)
				{
					found = cp;
					return true;
				}
			}
			return false;
		}

		public Array GetVarNames()
		{
			if (!CheckBook()) return null;
			List<CellPositions> vars = ScanVars();
			if (vars.Count == 0)
			{
				m_nErrorNo = xlErrorNo.errNoData;
				return null;
			}
			return vars.ToArray();
		}

		public Size get_VarNamePos(string strVarName, int nIndex)
		{
			if (!CheckBook()) return new Size(-1, -1);
			CellPositions cp;
			if (!FindVar(VarName(strVarName), nIndex, out cp))
			{
				m_nErrorNo = xlErrorNo.errNotVariable;
				return new Size(-1, -1);
			}
			return new Size(cp.sx, cp.sy);
		}

		public bool VarCheck(string strVarName)
		{
			if (!CheckBook()) return false;
			CellPositions cp;
			return FindVar(VarName(strVarName), 0, out cp);
		}

		//--------------------------------------------------
		// 結合セル・使用範囲
		//--------------------------------------------------

		public int GetfMCellCnt()
		{
			if (!CheckBook()) return 0;
			return m_Book.Sheet.NumMergedRegions;
		}

		public void GetfMCellScope(Rectangle[] rect, int nCount)
		{
			if (!CheckBook()) return;
			ISheet sheet = m_Book.Sheet;
			for (int i = 0; i < nCount && i < rect.Length && i < sheet.NumMergedRegions; i++)
			{
				CellRangeAddress a = sheet.GetMergedRegion(i);
				rect[i] = new Rectangle(a.FirstColumn, a.FirstRow, a.LastColumn, a.LastRow);
			}
		}

		/// <summary>
		/// 値のあるセルの最大位置（ptMaxPoint: 0 起点の列・行、ptMaxCount: 列数・行数）
		/// </summary>
		public Size get_MaxData(xlPoint pt)
		{
			return MaxCells(pt, true);
		}

		/// <summary>
		/// 値または書式のあるセルの最大位置
		/// </summary>
		public Size get_MaxArea(xlPoint pt)
		{
			return MaxCells(pt, false);
		}

		private Size MaxCells(xlPoint pt, bool bDataOnly)
		{
			if (!CheckBook()) return new Size(-1, -1);
			ISheet sheet = m_Book.Sheet;
			int mx = -1, my = -1;
			for (int r = 0; r <= sheet.LastRowNum; r++)
			{
				IRow row = sheet.GetRow(r);
				if (row == null) continue;
				foreach (ICell cell in row)
				{
					if (bDataOnly && (cell.CellType == CellType.Blank || (cell.CellType == CellType.String && cell.StringCellValue.Length == 0)))
						continue;
					mx = Math.Max(mx, cell.ColumnIndex);
					my = Math.Max(my, r);
				}
			}
			if (pt == xlPoint.ptMaxCount)
				return new Size(mx + 1, my + 1);
			return new Size(mx, my);
		}
	}
}
