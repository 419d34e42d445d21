/*
 * Converts a GDI+ region into polygons for clipping, with coordinates multiplied by magnification.
 * GetClipPath first fills the clipped bounds into an in-memory EMF and parses the polygon records
 * back with Reader. When that yields nothing for a non-rectangular region, it falls back to
 * ScanOutlines, which traces the outline of the region's scan rectangles. As a last resort it
 * returns the bounding rectangle.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Collections;
using System.IO;

using JalvoRia.PDF.Drawing.EMF.Records;

namespace JalvoRia.PDF.Drawing.EMF {
	using Graphics = System.Drawing.Graphics;
	/// <summary>
	/// EMFを解析してリージョンを抽出するクラスです。
	/// </summary>
	public class Region {
		static ArrayList OptimizePoints(ArrayList pts) {
			return pts;
		}

		/// <summary>
		/// リージョンのクリップPathを計算します。
		/// </summary>
		public static ArrayList[] GetClipPath(System.Drawing.Region rgn, int magnification, SizeF paperSize) {
			ArrayList ret = new ArrayList();

			// 矩形の箇所を抜き出す
			RectangleF rect;
			// The Graphics is used to measure bounds and as the reference device for the metafile.
			Graphics g;
			try {
				g = Graphics.FromHwnd(IntPtr.Zero);
			} catch(NotSupportedException) {
				// 画面 (X サーバ) が無いときはビットマップの Graphics で代える
				g = Graphics.FromImage(new Bitmap(1, 1));
			}
			GraphicsState gs = g.Save();

			// 矩形の場合はすぐ終了
			// ※GetClipPathは矩形の場合Widthが無視されて、正しく結果がでない
			if(rgn.GetRegionData().Data.Length == 36) {
				g.PageUnit = GraphicsUnit.Pixel;
				rect = rgn.GetBounds(g);
				g.Restore(gs);
				g.Dispose();
			} else {
				rect = rgn.GetBounds(g);
				g.SetClip(rgn, CombineMode.Replace);

				// EMF相当を一枚のメタファイルに全部描く座標を計算する
				RectangleF frame = rect;
				frame.Offset(-1, -1);
				frame.Width += 2;
				frame.Height += 2;
				IntPtr hdc = g.GetHdc();
				MemoryStream strm = new MemoryStream();
				Metafile mf = new Metafile(strm, hdc, frame, MetafileFrameUnit.Pixel);
				g.ReleaseHdc(hdc);
				g.Restore(gs);
				g.Dispose();
				// メタファイルに書き込み
				g = Graphics.FromImage(mf);
				try {
				g.ScaleTransform(magnification, magnification);
				g.SetClip(rgn, CombineMode.Replace);
				g.IntersectClip(frame);
				g.FillRectangle(Brushes.Black, frame);
				} catch(OutOfMemoryException) {
					// Mono の GDI+ は大きなリージョンをビットマップにできない (下で走査矩形から求める)
				}
				mf.Dispose();
				g.Dispose();

				strm.Seek(0, SeekOrigin.Begin);
				// Only polygon records and the world-transform change are parsed; everything else
				// in the recording is skipped.
				Document rdoc = Reader.Read(strm, new Type[]{typeof(EMR_POLYGON16),
																typeof(EMR_POLYPOLYGON16),
																typeof(EMR_POLYGON),
																typeof(EMR_POLYPOLYGON),
																typeof(EMR_MODIFYWORLDTRANSFORM)
															 });
				foreach(Record r in rdoc) {
					if(r is EMR_MODIFYWORLDTRANSFORM) break;
					if(r is EMR_POLYGON16) {
						int outsideCount = 0;
						EMR_POLYGON16 pg = (EMR_POLYGON16) r;
						ArrayList poly = new ArrayList();
						foreach(POINTS pt in pg.apts) {
							// A 16-bit polygon is dropped only when every point lies outside
							// 0..Right*magnification horizontally or 0..Bottom*magnification
							// vertically. For example, with Right 50 and magnification 2, a
							// polygon whose points all have x above 100 is skipped.
							if(pt.x < 0 || rect.Right * magnification < pt.x
								|| pt.y < 0 || rect.Bottom * magnification < pt.y) {
								outsideCount++;
							}
							poly.Add(new Point(pt.x, pt.y));
						}
						if(outsideCount < pg.apts.Length)
							ret.Add(OptimizePoints(poly));
					} else if(r is EMR_POLYGON) {
						EMR_POLYGON pg = (EMR_POLYGON) r;
						ArrayList poly = new ArrayList();
						foreach(POINTL pt in pg.apts) {
							poly.Add(new Point(pt.x, pt.y));
						}
						ret.Add(OptimizePoints(poly));
					} else if(r is EMR_POLYPOLYGON16) {
						EMR_POLYPOLYGON16 pg = (EMR_POLYPOLYGON16) r;
						int k = 0;
						// k runs across polygons because all points share one array, so counts 3
						// and 4 take points 0-2 and 3-6.
						for(int j = 0; j < pg.nPolys; j++) {
							ArrayList poly = new ArrayList();
							for(int i = 0; i < pg.aPolyCounts[j]; i++) {
								POINTS pt = pg.apts[k];
								poly.Add(new Point(pt.x, pt.y));
								k++;
							}
							ret.Add(OptimizePoints(poly));
						}
					} else if(r is EMR_POLYPOLYGON) {
						EMR_POLYPOLYGON pg = (EMR_POLYPOLYGON) r;
						int k = 0;
						foreach(uint c in pg.aPolyCounts) {
							ArrayList poly = new ArrayList();
							for(int i = 0; i < c; i++) {
								POINTL pt = pg.apts[k];
								poly.Add(new Point(pt.x, pt.y));
								k++;
							}
							ret.Add(OptimizePoints(poly));
						}
					}
				}
				strm.Close();
			}

			if(ret.Count == 0 && rgn.GetRegionData().Data.Length != 36) {
				// Mono の GDI+ (libgdiplus) はメタファイルに何も記録しないので、走査矩形から輪郭を求める
				ret.AddRange(ScanOutlines(rgn, magnification));
			}
			if(ret.Count == 0) {
				ArrayList poly = new ArrayList();
				// The fallback rectangle starts one unit above the top. Bounds (2, 3)-(10, 8) at
				// magnification 2 give (4, 5), (4, 16), (20, 16), (20, 5).
				poly.Add(new Point((int)(rect.Left * magnification), (int)(rect.Top * magnification) - 1));
				poly.Add(new Point((int)(rect.Left * magnification), (int)(rect.Bottom * magnification)));
				poly.Add(new Point((int)(rect.Right * magnification), (int)(rect.Bottom * magnification)));
				poly.Add(new Point((int)(rect.Right * magnification), (int)(rect.Top * magnification) - 1));
				ret.Add(poly);
			}

			return (ArrayList[]) ret.ToArray(typeof(ArrayList));
		}

		/// <summary>
		/// リージョンの走査矩形 (GetRegionScans) から輪郭の多角形 (時計回り、倍率を掛けた座標) を求めます。
		/// 横の辺は各 y で上の矩形と下の矩形の区間の排他的論理和、縦の辺は矩形の左右 (重なる逆向きは消す) です。
		/// </summary>
		static ArrayList ScanOutlines(System.Drawing.Region rgn, int magnification) {
			ArrayList rects = new ArrayList();
			SortedList ys = new SortedList();
			// 倍率を掛けてから走査する (曲線の階段が細かくなる)。Mono の GDI+ で大きすぎるときは走査してから倍率を掛ける
			RectangleF[] scans;
			// mag stays 1 when scanning with the scaling matrix worked. Otherwise it holds
			// magnification, and the 1:1 scans are multiplied by it before rounding.
			int mag = 1;
			using(System.Drawing.Drawing2D.Matrix m = new System.Drawing.Drawing2D.Matrix(magnification, 0, 0, magnification, 0, 0)) {
				try {
					scans = rgn.GetRegionScans(m);
				} catch(OutOfMemoryException) {
					scans = new RectangleF[0];
				}
				if(scans.Length == 0) {
					scans = rgn.GetRegionScans(new System.Drawing.Drawing2D.Matrix());
					mag = magnification;
				}
			}
			{
				foreach(RectangleF rf in scans) {
					Rectangle r = Rectangle.FromLTRB((int)Math.Round(rf.Left * mag), (int)Math.Round(rf.Top * mag), (int)Math.Round(rf.Right * mag), (int)Math.Round(rf.Bottom * mag));
					// Rounding can collapse thin scans to zero width or height; those are dropped.
					if(r.Width <= 0 || r.Height <= 0) continue;
					rects.Add(r);
					ys[r.Top] = null;
					ys[r.Bottom] = null;
				}
			}
			// 辺: 始点 -> 終点
			Hashtable edges = new Hashtable();
			ArrayList starts = new ArrayList();
			foreach(Rectangle r in rects) {
				AddEdge(edges, starts, new Point(r.Right, r.Top), new Point(r.Right, r.Bottom));
				AddEdge(edges, starts, new Point(r.Left, r.Bottom), new Point(r.Left, r.Top));
			}
			// For A (0,0)-(10,5) above B (0,5)-(4,8), y 5 gives breakpoints 0, 4, 10. [0,4] is
			// covered on both sides and gets no edge, while [4,10] is covered only above and gets
			// the bottom edge from (10,5) to (4,5).
			foreach(int y in ys.Keys) {
				ArrayList above = new ArrayList(), below = new ArrayList();
				foreach(Rectangle r in rects) {
					if(r.Bottom == y) above.Add(new int[]{r.Left, r.Right});
					if(r.Top == y) below.Add(new int[]{r.Left, r.Right});
				}
				SortedList xs = new SortedList();
				foreach(int[] iv in above) { xs[iv[0]] = null; xs[iv[1]] = null; }
				foreach(int[] iv in below) { xs[iv[0]] = null; xs[iv[1]] = null; }
				for(int i = 0; i + 1 < xs.Count; i++) {
					int x0 = (int)xs.GetKey(i), x1 = (int)xs.GetKey(i + 1);
					bool a = Covers(above, x0, x1), b = Covers(below, x0, x1);
					if(b && !a) AddEdge(edges, starts, new Point(x0, y), new Point(x1, y));
					if(a && !b) AddEdge(edges, starts, new Point(x1, y), new Point(x0, y));
				}
			}
			// 辺をつないで閉じた多角形にする
			ArrayList ret = new ArrayList();
			foreach(Point s in starts) {
				ArrayList outs = (ArrayList)edges[s];
				// One start may begin several loops, so walking repeats until its out-edges are
				// used up; a walk that reaches a point with no edges left stops early.
				while(outs != null && outs.Count > 0) {
					ArrayList poly = new ArrayList();
					Point p = s;
					do {
						ArrayList o = (ArrayList)edges[p];
						if(o == null || o.Count == 0) break;
						Point q = (Point)o[0];
						o.RemoveAt(0);
						// A point that continues a straight horizontal or vertical run replaces
						// the previous one, so runs of stacked scans become one side.
						if(poly.Count < 2 || !Collinear((Point)poly[poly.Count - 2], (Point)poly[poly.Count - 1], p)) poly.Add(p);
						else poly[poly.Count - 1] = p;
						p = q;
					} while(p != s);
					if(poly.Count >= 3) ret.Add(poly);
				}
			}
			return ret;
		}

		/// <summary>
		/// True only when a single interval contains all of [x0, x1]. The breakpoints come from the
		/// interval ends, so no segment straddles an interval end.
		/// </summary>
		static bool Covers(ArrayList ivs, int x0, int x1) {
			foreach(int[] iv in ivs) {
				if(iv[0] <= x0 && x1 <= iv[1]) return true;
			}
			return false;
		}

		static bool Collinear(Point a, Point b, Point c) {
			return (a.X == b.X && b.X == c.X) || (a.Y == b.Y && b.Y == c.Y);
		}

		/// <summary>
		/// For side-by-side scans meeting at x 10 over y 0..5, the right side (10,0)-&gt;(10,5) and
		/// the left side (10,5)-&gt;(10,0) cancel. A start point stays listed even if all its edges
		/// are removed.
		/// </summary>
		static void AddEdge(Hashtable edges, ArrayList starts, Point from, Point to) {
			// 逆向きの同じ辺 (隣り合う矩形の境) は打ち消す
			ArrayList back = (ArrayList)edges[to];
			if(back != null && back.Contains(from)) {
				back.Remove(from);
				return;
			}
			ArrayList outs = (ArrayList)edges[from];
			if(outs == null) {
				edges[from] = outs = new ArrayList();
				starts.Add(from);
			}
			outs.Add(to);
		}
	}
}
