/*
 * Turns a GDI+ TextureBrush into a PDF tiling pattern stream whose cell is the brush image. The
 * dictionary declares a coloured pattern (PatternType 1, PaintType 1, TilingType 2), takes the
 * brush transform as its Matrix, and lists the image in the pattern's own Resources. The stream
 * content draws that image scaled to its size. Equals matches the original brush, which lets
 * ResourceManager find an existing pattern for a brush instead of building another.
 */
namespace JalvoRia.PDF.Objects
{
	using System;
	using System.Drawing;
	using System.Text;
	using JalvoRia.PDF.Streams;

	/// <summary>PDF BasePattern</summary>
	public class PatternObject : StreamObject
	{
		/// <summary>基になるTextureBrush</summary>
		private TextureBrush _brush = null;

		private string _name = null;
		/// <summary>TextureBrushの名前</summary>
		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}

		/// <summary>PDF BasePattern</summary>
		internal PatternObject()
		{
		}

		/// <summary>PDF BasePattern</summary>
		/// <param name="brush">GDI+ TextureBrush</param>
		/// <param name="brushImage">ブラシのイメージ リソース オブジェクト</param>
		internal PatternObject( TextureBrush brush, ImageObject brushImage) : this()
		{
			this._brush = brush;
			System.Drawing.Drawing2D.Matrix transform = brush.Transform;	// 読むたびに新しい Matrix が作られる
			// Elements gives m11, m12, m21, m22, dx, dy, which matches the a b c d e f order of a
			// PDF matrix.
			float[] elements = transform.Elements;
			transform.Dispose();
			ArrayObject matrix = new ArrayObject( elements[0], elements[1], elements[2], elements[3], elements[4], elements[5]);
			DictionaryObject context = new DictionaryObject();
			DictionaryObject xobject = new DictionaryObject();
			// BBox, XStep and YStep all equal the image size, so tiles abut: a 16 x 8 image
			// repeats every 16 units across and every 8 units down.
			ArrayObject bbox = new ArrayObject(0, 0, brushImage.Width, brushImage.Height);

			// Dictionary 設定
			Dictionary["Type"] = "/Pattern";			// Patternの場合は"Pattern"で固定。某入力はしない。
			Dictionary["PatternType"] = 1;
			Dictionary["PaintType"] = 1;
			Dictionary["TilingType"] = 2;
			Dictionary["Matrix"] = matrix;
			// The image must appear in the pattern's own Resources under its name so that the Do
			// operator in the stream can resolve it.
			xobject[brushImage.Name] = new ReferenceObject(brushImage);
			context["ProcSet"] = new ArrayObject("/PDF", "/Text", "/ImageC", "/ImageB", "/ImageI");
			context["XObject"] = xobject;
			Dictionary["Resources"] = context;
			Dictionary["XStep"] = brushImage.Width;
			Dictionary["YStep"] = brushImage.Height;
			Dictionary["BBox"] = bbox;

			// Stream 設定
			string draw = string.Format("q {0} {1} {2} {3} {4} {5} cm /{6} Do Q", brushImage.Width, 0, 0, brushImage.Height, 0, 0, brushImage.Name);
			Byte[] contents = Encoding.ASCII.GetBytes(draw);
			m_MemoryStream.Write(contents, 0, contents.Length);
		}

		/// <summary>
		/// 基になるTextureBrushと同一か否かを調べる。
		/// </summary>
		/// <param name="obj">比較対象</param>
		/// <returns>判定結果</returns>
		public override bool Equals(object obj)
		{
			// Comparing with a TextureBrush uses the stored brush's Equals, and any other object
			// uses base equality.
			if (obj is TextureBrush)
				return _brush.Equals(obj);
			else
				return base.Equals(obj);
		}
		/// <summary>ハッシュ コードを返します。</summary>
		/// <returns>
		///   <see cref="T:System.Int32"/> としてのこのインスタンスの現在のハッシュ コード。
		/// </returns>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
