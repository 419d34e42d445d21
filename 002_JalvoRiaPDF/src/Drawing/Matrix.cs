using System;
using System.Drawing.Drawing2D;

namespace JalvoRia.PDF.Drawing
{
	/// <summary>
	/// PDF Graphics のワールド変換行列 (GDI+ の Matrix と同じ並び: m11 m12 m21 m22 dx dy)。
	/// </summary>
	public class Matrix
	{
		/// <summary>変換行列の要素</summary>
		protected float[] m_Elements = new float[]{ 1, 0, 0, 1, 0, 0 };

		/// <summary>単位行列</summary>
		public Matrix()
		{
		}

		/// <summary>GDI+ の行列から作る</summary>
		public Matrix( System.Drawing.Drawing2D.Matrix matrix )
		{
			if( matrix != null )
			{
				m_Elements = (float[]) matrix.Elements.Clone();
			}
		}

		internal Matrix( float m11, float m12, float m21, float m22, float dx, float dy )
		{
			m_Elements = new float[]{ m11, m12, m21, m22, dx, dy };
		}

		/// <summary>GDI+ の行列として取得する</summary>
		public System.Drawing.Drawing2D.Matrix TransformMatrix
		{
			get
			{
				float[] e = m_Elements;
				return new System.Drawing.Drawing2D.Matrix( e[0], e[1], e[2], e[3], e[4], e[5] );
			}
		}

		/// <summary>要素 (m11 m12 m21 m22 dx dy)</summary>
		public float[] Elements
		{
			get
			{
				return (float[]) m_Elements.Clone();
			}
		}

		/// <summary>単位行列か</summary>
		public bool IsIdentity
		{
			get
			{
				float[] e = m_Elements;
				return e[0] == 1 && e[1] == 0 && e[2] == 0 && e[3] == 1 && e[4] == 0 && e[5] == 0;
			}
		}

		internal Matrix Clone()
		{
			return new Matrix( m_Elements[0], m_Elements[1], m_Elements[2], m_Elements[3], m_Elements[4], m_Elements[5] );
		}

		/// <summary>行列を掛ける (Prepend: m * this, Append: this * m)</summary>
		internal void Multiply( float[] m, MatrixOrder order )
		{
			float[] a = ( order == MatrixOrder.Prepend ) ? m : m_Elements;
			float[] b = ( order == MatrixOrder.Prepend ) ? m_Elements : m;
			m_Elements = new float[]
			{
				a[0] * b[0] + a[1] * b[2],
				a[0] * b[1] + a[1] * b[3],
				a[2] * b[0] + a[3] * b[2],
				a[2] * b[1] + a[3] * b[3],
				a[4] * b[0] + a[5] * b[2] + b[4],
				a[4] * b[1] + a[5] * b[3] + b[5]
			};
		}
	}
}
