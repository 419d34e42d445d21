namespace JalvoRia.PDF.Streams.Flate
{
	internal sealed class Adler32
	{
		// largest prime smaller than 65536
		private const int BASE = 65521;
		// NMAX is the largest n such that 255n(n+1)/2 + (n+1)(BASE-1) <= 2^32-1
		private const int NMAX = 5552;

		// The sum of two adler32 values.
		//
		// Params:
		// adler - first adler32 value or initial value of adler32 calculation
		// buf - input buffer
		// index - buffer index of the fist buffer byte.
		// len - data length
		//
		// Returns:
		// The calculated adler32 value
		//
		internal long adler32(long adler, sbyte[] buf, int index, int len)
		{
			if(buf == null)
			{
				return 1L;
			}
			
			long s1 = adler & 0xffff;
			long s2 = ((adler >> 16) & 0xffff);
			int k;

			while(len > 0)
			{
				k = (len < NMAX?len:NMAX);
				len-=k;
				while(k >= 16)
				{
					s1 += (buf[index++] & 0xff); s2 += s1;
					s1 += (buf[index++] & 0xff); s2 += s1;
					s1 += (buf[index++] & 0xff); s2 += s1;
					s1 += (buf[index++] & 0xff); s2 += s1;
					s1 += (buf[index++] & 0xff); s2 += s1;
					s1 += (buf[index++] & 0xff); s2 += s1;
					s1 += (buf[index++] & 0xff); s2 += s1;
					s1 += (buf[index++] & 0xff); s2 += s1;
					s1 += (buf[index++] & 0xff); s2 += s1;
					s1 += (buf[index++] & 0xff); s2 += s1;
					s1 += (buf[index++] & 0xff); s2 += s1;
					s1 += (buf[index++] & 0xff); s2 += s1;
					s1 += (buf[index++] & 0xff); s2 += s1;
					s1 += (buf[index++] & 0xff); s2 += s1;
					s1 += (buf[index++] & 0xff); s2 += s1;
					s1 += (buf[index++] & 0xff); s2 += s1;
					k-=16;
				}
				if(k != 0)
				{
					do
					{
						s1+=(buf[index++]&0xff); s2+=s1;
					}
					while(--k!=0);
				}
				s1 %= BASE;
				s2 %= BASE;
			}
			return (s2 << 16) | s1;
		}
	}
}
