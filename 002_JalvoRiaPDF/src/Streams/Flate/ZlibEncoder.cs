/*
 * Wraps raw deflate output of the first len bytes in a zlib header and an Adler-32 trailer.
 */
using System.IO;
using System.IO.Compression;

namespace JalvoRia.PDF.Streams.Flate
{
	/// <summary>zlib 形式 (RFC 1950) の圧縮: 2 バイトのヘッダ + deflate + Adler-32 (ビッグエンディアン)。</summary>
	internal static class ZlibEncoder
	{
		internal static byte[] Compress( byte[] data, int len )
		{
			MemoryStream ms = new MemoryStream();
			ms.WriteByte( 0x78 );
			ms.WriteByte( 0x9C );
			// leaveOpen is true so disposing the deflate stream flushes its last block without
			// closing ms, which still takes the checksum.
			using( DeflateStream ds = new DeflateStream( ms, CompressionMode.Compress, true ) )
			{
				ds.Write( data, 0, len );
			}
			long adler = new Adler32().adler32( 1L, (sbyte[]) (System.Array) data, 0, len );
			ms.WriteByte( (byte) ( adler >> 24 ) );
			ms.WriteByte( (byte) ( adler >> 16 ) );
			ms.WriteByte( (byte) ( adler >> 8 ) );
			ms.WriteByte( (byte) adler );
			return ms.ToArray();
		}
	}
}
