/*
 * Converts between zero-based column/row numbers and spreadsheet-style addresses such as "A1",
 * "C:E" or "B2:D7", and holds the result as a start/end pair plus the address text, exposed
 * through getters only. The numeric constructors build the address with PosToAddress. The string
 * constructor goes the other way through AddressToPos, which splits the text on ':' and reads each
 * half with GetPosition. A value of -1 marks a missing column or row, so "A" gives a whole-column
 * position with rows at -1, and "5" gives a whole-row position with columns at -1.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ExcelCreator
{
    /// <summary>
    /// [ja] IExcelCreator I/F のセル位置を示す引数バッファです。
    /// </summary>
    public class CellPosition
    {
        /// <summary>
        /// [ja] 列(横)位置。
        /// </summary>
        private int startX;

        /// <summary>
        /// [ja] 行(縦)位置。
        /// </summary>
        private int startY;

        /// <summary>
        /// [ja] 列(横)位置。
        /// </summary>
        private int endX;

        /// <summary>
        /// [ja] 行(縦)位置。
        /// </summary>
        private int endY;

        /// <summary>
        /// [ja] セルアドレス
        /// </summary>
        private string cellAddress;


        /// <summary>
        /// [ja] コンストラクタです。
        /// </summary>
        /// <param name="sx"> 列(横)位置。</param>
        /// <param name="sy"> 行(縦)位置。</param>
        public CellPosition(int sx, int sy)
        {
            this.Initialize();
            this.startX = sx;
            this.startY = sy;
            this.endX = sx;
            this.endY = sy;
            // The end equals the start, so PosToAddress adds no ':' part; (2, 4) gives "C5".
            this.cellAddress = this.PosToAddress(sx, sy, sx, sy);
        }


        /// <summary>
        /// [ja] コンストラクタです。
        /// </summary>
        /// <param name="sx"> 列(横)始点位置。</param>
        /// <param name="sy"> 行(縦)始点位置。</param>
        /// <param name="ex"> 列(横)終点位置。</param>
        /// <param name="ey"> 行(縦)終点位置。</param>
        public CellPosition(int sx, int sy, int ex, int ey)
        {
            this.Initialize();
            this.startX = sx;
            this.startY = sy;

            // Both end values negative means no end was given, so the range collapses to the start
            // cell. If only one is negative it is kept, and PosToAddress decides whether that mix
            // is allowed. For example, (0,0,2,4) gives "A1:C5" and (0,-1,2,-1) gives "A:C".
            if((ex < 0) && (ey < 0))
            {
                ex = sx;
                ey = sy;
            }

            this.endX = ex;
            this.endY = ey;
            this.cellAddress = this.PosToAddress(sx, sy, ex, ey);
        }


        /// <summary>
        /// [ja] コンストラクタです。
        /// </summary>
        /// <param name="cell"> セル位置から
        /// 「<c>"A1"</c>」のような 英列表記セルになります。</param>
        public CellPosition(string cell)
        {
            this.Initialize();
            int sx = -1;
            int sy = -1;
            int ex = -1;
            int ey = -1;
            // When the text cannot be read, including when parsing throws, AddressToPos leaves all
            // four values at -1.
            bool bOK = this.AddressToPos(cell, ref sx, ref sy, ref ex, ref ey);
            this.startX = sx;
            this.startY = sy;
            this.endX = ex;
            this.endY = ey;

            if(bOK)
            {
                // The text is kept exactly as passed, with its original case, spaces and '$'
                // signs, not the normalised form that was parsed.
                this.cellAddress = cell;
            }
            else
            {
                this.cellAddress = "";
            }
        }


        /// <summary>
        /// [ja] コンストラクタです。
        /// </summary>
        /// <param name="name"> セル名</param>
        /// <param name="sx"> 列(横)始点位置。</param>
        /// <param name="sy"> 行(縦)始点位置。</param>
        /// <param name="ex"> 列(横)終点位置。</param>
        /// <param name="ey"> 行(縦)終点位置。</param>
        public CellPosition(string name, int sx, int sy, int ex, int ey)
        {
            this.Initialize();
            // The name is stored as the address without any parsing, so it need not agree with the
            // coordinates.
            this.cellAddress = name;
            this.startX = sx;
            this.startY = sy;
            this.endX = ex;
            this.endY = ey;
        }


        /// <summary>
        /// [ja] 初期化を行います。
        /// </summary>
        private void Initialize()
        {
            // -1 is the absent marker that PosToAddress, AddressToPos and GetPosition all test
            // with >= 0.
            this.startX = -1;
            this.startY = -1;
            this.endX = -1;
            this.endY = -1;
            this.cellAddress = "";
        }


        /// <summary>
        /// [ja] 列(横)始点位置を返します
        /// </summary>
        public int StartX
        {
            get { return (this.startX); }
        }


        /// <summary>
        /// [ja] 行(縦)始点位置を返します
        /// </summary>
        public int StartY
        {
            get { return (this.startY); }
        }


        /// <summary>
        /// [ja] 列(横)終点位置を返します
        /// </summary>
        public int EndX
        {
            get { return (this.endX); }
        }


        /// <summary>
        /// [ja] 行(縦)終点位置を返します
        /// </summary>
        public int EndY
        {
            get { return (this.endY); }
        }


        /// <summary>
        /// [ja] セルアドレスを返します。
        /// </summary>
        public string CellAddress
        {
            get { return (this.cellAddress); }
        }


        #region [ja] private - xlCellPosition相互変換

        /// <summary>
        /// [ja] セル位置セルアドレスへの変換(単体セル)
        /// </summary>
        private string PosToAddress(int sx, int sy)
        {
            // The end is set equal to the start, so the result never has a range part.
            return (this.PosToAddress(sx, sy, sx, sy));
        }


        /// <summary>
        /// [ja] セル位置セルアドレスへの変換(複数セル)
        /// </summary>
        private string PosToAddress(int sx, int sy, int ex, int ey)
        {
            string str = "";
            bool bSX = false;
            bool bSY = false;

            bool bEX = false;
            bool bEY = false;

            if(sx >= 0)
            {
                // With sx=0, n=16874, nx=24, ny=25, nz=0, and only nz is written, giving "A". With
                // sx=26, n=16900, ny=0, nz=0, and both are written, giving "AA". With sx=702,
                // n=17576 wraps to 0 under % (676*26), and all three are written, giving "AAA".
                int n = 16873 + sx + 1;
                int nx = n % (676 * 26) / 676;
                int ny = n % (26 * 26) / 26;
                int nz = n % 26;
                // The 702 and 26 limits decide how many letters are emitted, at most three.
                if((sx + 1) > 702)
                {
                    str = str + (char) (65 + nx);
                }
                if((sx + 1) > 26)
                {
                    str = str + (char) (65 + ny);
                }
                str = str + (char) (65 + nz);
                bSX = true;
            }
            if(sy >= 0)
            {
                // Rows are written one-based, so sy=4 gives "5". A negative sx with sy >= 0 yields
                // a bare row such as "5".
                str = str + (sy + 1).ToString();
                bSY = true;
            }
            // When both start parts are absent there is no address, whatever the end holds.
            if(str == "")
            {
                return ("");
            }
            if((sx != ex) || (sy != ey))
            {
                string endstr = "";
                if(ex >= 0)
                {
                    int n = 16873 + ex + 1;
                    int nx = n % (676 * 26) / 676;
                    int ny = n % (26 * 26) / 26;
                    int nz = n % 26;

                    if((ex + 1) > 702)
                    {
                        endstr = endstr + (char) (65 + nx);
                    }
                    if((ex + 1) > 26)
                    {
                        endstr = endstr + (char) (65 + ny);
                    }
                    endstr = endstr + (char) (65 + nz);
                    bEX = true;
                }
                if(ey >= 0)
                {
                    endstr = endstr + (ey + 1).ToString();
                    bEY = true;
                }

                // If the start has only a column or only a row, the end must have exactly the same
                // kind. If the start has both, the end must have both or neither. Any mismatch,
                // such as start "A1" with an end that has only a column, returns "" instead of a
                // half-formed range.
                if(bSX != bSY)
                {
                    if((bSX != bEX) || (bSY != bEY))
                    {
                        return ("");
                    }
                }
                else
                {
                    if(bEX != bEY)
                    {
                        return ("");
                    }
                }

                // An end with neither part adds no ':' part, leaving just the start address.
                if(endstr != "")
                {
                    str = str + ":" + endstr;
                }
            }
            return (str);
        }

        /// <summary>
        /// [ja] セルアドレスセル位置への変換
        /// </summary>
        private bool AddressToPos(
            string address,
            ref int sx,
            ref int sy,
            ref int ex,
            ref int ey)
        {
            try
            {
                // Upper-casing and dropping '$' make "$a$1" and "A1" parse alike. A null address
                // throws here and ends in the catch, which returns false.
                address = address.ToUpper().Trim();
                address = address.Replace("$", "");
                string startAddress = address;
                string endAddress = "";

                // Only the first ':' splits the text; everything after it becomes the end half.
                int n = address.IndexOf(":");
                if(n >= 0)
                {
                    startAddress = address.Substring(0, n);
                    endAddress = address.Substring(n + 1, address.Length - n - 1);
                }
                Point startPt = this.GetPosition(startAddress);
                // The start counts if either a column or a row was read, so "C" and "7" are
                // accepted. The end begins as a copy of the start.
                if((startPt.X >= 0) || (startPt.Y >= 0))
                {
                    ey = startPt.Y;
                    sy = ey;
                    ex = startPt.X;
                    sx = ex;

                    if(endAddress.Length > 0)
                    {
                        Point endPt = this.GetPosition(endAddress);
                        // An unreadable end half is ignored, so the end stays equal to the start.
                        if((endPt.X >= 0) || (endPt.Y >= 0))
                        {
                            ey = endPt.Y;
                            ex = endPt.X;
                        }
                    }
                }
                return ((sx >= 0) || (sy >= 0));
            }
            catch(Exception)
            {
                sx = -1;
                sy = -1;
                ex = -1;
                ey = -1;
                return (false);
            }
        }

        /// <summary>
        /// [ja] 文字列から位置を取り出します。
        /// </summary>
        private Point GetPosition(string text)
        {
            System.Drawing.Point pt = new Point(-1, -1);

            // Each letter shifts the slots left, so they hold the last letters read. With fewer
            // than three letters, the seed values 24 and 25 remain in the high slots.
            int[] n = new int[] {0, 24, 25};
            int i;
            // At most three leading capital letters are read; i ends as the count read, which is
            // where the row digits start.
            for(i = 0;
                (i < 3) && (i < text.Length) && ((text[i] >= 'A') && (text[i] <= 'Z'));
                i++)
            {
                n[0] = n[1];
                n[1] = n[2];
                n[2] = text[i] - 65;
            }

            if(i > 0)
            {
                // "A" leaves {24,25,0}: 16224+650+0+703=17577, and mod 17576 gives 1, so X=0. "AA"
                // leaves {25,0,0}: 16900+703=17603, giving 27, so X=26. "AAA" leaves {0,0,0}: 703,
                // so X=702. These match what PosToAddress produces.
                int cx = (n[0] * 676 + n[1] * 26 + n[2] + 703) % (676 * 26);
                pt.X = cx - 1;
            }
            try
            {
                // The rest of the text must parse as an integer. "A1" gives Y=0, while "A" leaves
                // "" and "ABCD1" leaves "D1"; both of those throw and keep Y at -1.
                int j = System.Int32.Parse(text.Substring(i));
                pt.Y = j - 1;
            }
            catch(Exception)
            {
            }
            return (pt);
        }
        #endregion
    }
}
