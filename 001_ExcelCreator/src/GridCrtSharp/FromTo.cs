/*
 * Parses a page-selection string such as "1,3-5" into inclusive from-to ranges and answers
 * questions about it. The constructor appends a trailing comma so every entry, the last one
 * included, ends in ','. First rewinds a working copy held in m_strTemp, and each Get call
 * consumes one entry from it. Check, Max and Total each call First themselves, but a caller using
 * Get directly must call First beforehand.
 */
using System;

namespace GridCrtSharp
{
    /// <summary>
    /// [ja] From - To 文字列から 数値(FROM/TO) を取り出す。
    /// </summary>
    internal class FromTo
    {
        /// <summary>
        /// [ja] m_strPage : "1,2-3,4-5"
        /// </summary>
        private String m_strPage;

        /// <summary>
        /// [ja] m_strTemp : m_strPage 一時作業用バッファ
        /// </summary>
        private String m_strTemp;


        /// <summary>
        /// [ja] Constructor
        /// </summary>
        /// <param name="str"> "1,3-5" のようなページ指定文字列</param>
        public FromTo(String str)
        {
            this.m_strPage = str;
            this.m_strPage = this.m_strPage.Trim();
            // The appended comma lets Get find the end of the final entry with IndexOf; "1,3-5"
            // becomes "1,3-5,".
            this.m_strPage += ",";
        }


        /// <summary>
        /// [ja] Enumerate
        /// </summary>
        public void First()
        {
            this.m_strTemp = this.m_strPage;
        }


        /// <summary>
        /// [ja] Parse str : "1,3-5"
        /// </summary>
        public bool Get(ref int nFrom, ref int nTo)
        {
            // From "1,3-5,", the first call gives (1,1) and leaves "3-5,". The second gives (3,5)
            // and leaves "". The third finds no comma and returns false.
            String str = m_strTemp;

            int index = str.IndexOf(",");
            // A comma at index 0 also returns false, so an empty entry, as in ",," or a leading
            // comma, ends the enumeration even if entries follow.
            if(index <= 0)
            {
                return (false);
            }

            String strRange = m_strTemp.Substring(0, index);
            int indexHyphen = strRange.IndexOf("-");
            // With no hyphen, or a hyphen only at index 0, the whole entry is one page; "-3"
            // parses as -3 for both values.
            if(indexHyphen <= 0)
            {
                try
                {
                    nFrom = Convert.ToInt32(strRange);
                }
                catch(Exception)
                {
                    // Each parse failure returns false without advancing m_strTemp, so enumeration
                    // stops there. In the hyphen branch nFrom may already have been overwritten
                    // before nTo fails.
                    return (false);
                }
                nTo = nFrom;
            }
            else
            {
                String strFrom = strRange.Substring(0, indexHyphen);
                try
                {
                    nFrom = Convert.ToInt32(strFrom);
                }
                catch(Exception)
                {
                    return (false);
                }

                String strTo = strRange.Substring(indexHyphen + 1, strRange.Length - (indexHyphen + 1));
                try
                {
                    nTo = Convert.ToInt32(strTo);
                }
                catch(Exception)
                {
                    return (false);
                }
            }

            // The cursor moves past this entry's comma only after every number in it has parsed.
            m_strTemp = str.Substring(index + 1, m_strTemp.Length - (index + 1));
            return (true);
        }


        /// <summary>
        /// [ja] Is nPage includes within from-to?
        /// Returns true if found the from-to array.
        /// </summary>
        public bool Check(int nPage)
        {
            this.First();
            int nFrom = 0;
            int nTo = 0;
            // The loop stops at the first entry that fails to parse, so pages after such an entry
            // are never matched.
            while(this.Get(ref nFrom, ref nTo))
            {
                if((nPage >= nFrom) && (nPage <= nTo))
                {
                    return (true);
                }
            }
            return (false);
        }


        /// <summary>
        ///  [ja] Parse from "1-3,5,7-9" and returns 9
        /// </summary>
        public int Max
        {
            get
            {
                int nMax = 0;
                this.First();
                int nFrom = 0;
                int nTo = 0;
                // Returns 0 when no entry parses; "1-3,5,7-9" gives 9.
                while(this.Get(ref nFrom, ref nTo))
                {
                    if(nMax < nTo)
                    {
                        nMax = nTo;
                    }
                }
                return (nMax);
            }
        }


        /// <summary>
        /// [ja]
        /// Parse from "1-3,5,7-9" and returns total no of page if no page setting.
        /// </summary>
        public int Total
        {
            get
            {
                int nTotal = 0;
                this.First();
                int nFrom = 0;
                int nTo = 0;
                while(this.Get(ref nFrom, ref nTo))
                {
                    // "1-3,5,7-9" gives 3+1+3=7. Overlapping ranges are counted twice each time,
                    // so "1-3,2-4" gives 6.
                    nTotal = nTotal + (nTo - nFrom + 1);
                }
                return (nTotal);
            }
        }


        /// <summary>
        /// [ja] Parse from "1,2"
        /// </summary>
        public bool IsValid
        {
            get
            {
                // m_strPage always holds at least the appended comma, so index 0 exists. An empty
                // input becomes "," and fails here.
                if((this.m_strPage[0] < '0') || (this.m_strPage[0] > '9'))
                {
                    return (false);
                }
                int i;
                int nLength = this.m_strPage.Length;
                // Only the character set is checked here (digits, '-', ' ' and ','), not the order
                // the characters appear in.
                for(i = 0; i < nLength; i++)
                {
                    if((this.m_strPage[i] != '-')
                        && (this.m_strPage[i] != ' ')
                        && (this.m_strPage[i] != ','))
                    {
                        if((this.m_strPage[i] < '0') || (this.m_strPage[i] > '9'))
                        {
                            return (false);
                        }
                    }
                }

                // After the loop i equals the length, so i-2 is the last character before the
                // appended comma. It must be a digit, which rejects "1,3-" and "1,".
                if((this.m_strPage[i - 2] < '0') || (this.m_strPage[i - 2] > '9'))
                {
                    return (false);
                }
                return (true);
            }
        }
    }
}
