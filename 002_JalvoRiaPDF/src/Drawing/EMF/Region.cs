using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Collections;
using System.IO;

using JalvoRia.PDF.Drawing.EMF.Records;

namespace JalvoRia.PDF.Drawing.EMF {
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
			Graphics g = Graphics.FromHwnd(IntPtr.Zero);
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
				RectangleF rect2 = rect;
				rect2.Offset(-1, -1);
				rect2.Width += 2;
				rect2.Height += 2;
				IntPtr hdc = g.GetHdc();
				MemoryStream strm2 = new MemoryStream();
				Metafile mf = new Metafile(strm2, hdc, rect2, MetafileFrameUnit.Pixel);
				g.ReleaseHdc(hdc);
				g.Restore(gs);
				g.Dispose();
				// メタファイルに書き込み
				g = Graphics.FromImage(mf);
				g.ScaleTransform(magnification, magnification);
				g.SetClip(rgn, CombineMode.Replace);
				g.IntersectClip(rect2);
				g.FillRectangle(Brushes.Black, rect2);
				mf.Dispose();
				g.Dispose();

				strm2.Seek(0, SeekOrigin.Begin);
				Document rdoc = Reader.Read(strm2, new Type[]{typeof(EMR_POLYGON16),
																typeof(EMR_POLYPOLYGON16),
																typeof(EMR_POLYGON),
																typeof(EMR_POLYPOLYGON),
																typeof(EMR_MODIFYWORLDTRANSFORM)
															 });
				foreach(Record r in rdoc) {
					if(r is EMR_MODIFYWORLDTRANSFORM) break;
					if(r is EMR_POLYGON16) {
						int enableCount = 0;
						EMR_POLYGON16 pg = (EMR_POLYGON16) r;
						ArrayList aa = new ArrayList();
						foreach(POINTS pt in pg.apts) {
							if(pt.x < 0 || rect.Right * magnification < pt.x
								|| pt.y < 0 || rect.Bottom * magnification < pt.y) {
								enableCount++;
							}
							aa.Add(new Point(pt.x, pt.y));
						}
						if(enableCount < pg.apts.Length)
							ret.Add(OptimizePoints(aa));
					} else if(r is EMR_POLYGON) {
						EMR_POLYGON pg = (EMR_POLYGON) r;
						ArrayList aa = new ArrayList();
						foreach(POINTL pt in pg.apts) {
							aa.Add(new Point(pt.x, pt.y));
						}
						ret.Add(OptimizePoints(aa));
					} else if(r is EMR_POLYPOLYGON16) {
						EMR_POLYPOLYGON16 pg = (EMR_POLYPOLYGON16) r;
						int k = 0;
						for(int j = 0; j < pg.nPolys; j++) {
							ArrayList aa = new ArrayList();
							for(int i = 0; i < pg.aPolyCounts[j]; i++) {
								POINTS pt = pg.apts[k];
								aa.Add(new Point(pt.x, pt.y));
								k++;
							}
							ret.Add(OptimizePoints(aa));
						}
					} else if(r is EMR_POLYPOLYGON) {
						EMR_POLYPOLYGON pg = (EMR_POLYPOLYGON) r;
						int k = 0;
						foreach(uint c in pg.aPolyCounts) {
							ArrayList aa = new ArrayList();
							for(int i = 0; i < c; i++) {
								POINTL pt = pg.apts[k];
								aa.Add(new Point(pt.x, pt.y));
								k++;
							}
							ret.Add(OptimizePoints(aa));
						}
					}
				}
				strm2.Close();
			}

			if(ret.Count == 0) {
				ArrayList aa = new ArrayList();
				aa.Add(new Point((int)(rect.Left * magnification), (int)(rect.Top * magnification) - 1));
				aa.Add(new Point((int)(rect.Left * magnification), (int)(rect.Bottom * magnification)));
				aa.Add(new Point((int)(rect.Right * magnification), (int)(rect.Bottom * magnification)));
				aa.Add(new Point((int)(rect.Right * magnification), (int)(rect.Top * magnification) - 1));
				ret.Add(aa);
			}

			return (ArrayList[]) ret.ToArray(typeof(ArrayList));
		}
	}
}
