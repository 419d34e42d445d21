using System;

namespace ExcelCreator
{
    /// <summary>
    /// [ja] SetHandlerError時に渡される引数です。
    /// </summary>
    public class XlsCreatorEventArgs : EventArgs
    {
        /// <summary>
        /// [ja] エラー番号。
        /// </summary>
        private readonly xlErrorNo m_nErrorNo = xlErrorNo.errNoError;


        /// <summary>
        /// [ja] コンストラクタです。
        /// </summary>
        /// <param name="nErrorNo"> エラー番号。</param>
        public XlsCreatorEventArgs(xlErrorNo nErrorNo)
        {
            this.m_nErrorNo = nErrorNo;
        }

        /// <summary>
        /// [ja] エラー番号。
        /// </summary>
        public xlErrorNo ErrorNo
        {
            get { return this.m_nErrorNo; }
        }
    }


    /// <summary>
    /// [ja] SetHandlerProgreess時に渡される引数です。
    /// </summary>
    public class XlsCreatorProgressArgs : EventArgs
    {
        /// <summary>
        /// [ja] 処理種別。
        /// </summary>
        private readonly xlProgressType m_nType = xlProgressType.prgPrint;

        /// <summary>
        /// [ja] 処理番号。
        /// </summary>
        private readonly int m_nCount = 0;

        /// <summary>
        /// [ja] 総数。
        /// </summary>
        private readonly int m_nTotal = 0;

        /// <summary>
        /// [ja] 処理中断の要求値。
        /// </summary>
        private bool m_bStop = false;


        /// <summary>
        /// [ja] コンストラクタです。
        /// </summary>
        /// <param name="nType">処理種別。</param>
        /// <param name="nCount">処理番号。</param>
        /// <param name="nTotal">総数。</param>
        /// <param name="bStop">処理中断の要求値。</param>
        public XlsCreatorProgressArgs(
            xlProgressType nType,
            int nCount,
            int nTotal,
            bool bStop)
        {
            this.m_nType = nType;
            this.m_nCount = nCount;
            this.m_nTotal = nTotal;
            this.m_bStop = bStop;
        }

        /// <summary>
        /// [ja] 処理種別。
        /// </summary>
        public xlProgressType Type
        {
            get { return (this.m_nType); }
        }

        /// <summary>
        /// [ja] 処理番号。
        /// </summary>
        public int Count
        {
            get { return (this.m_nCount); }
        }

        /// <summary>
        /// [ja] 総数。
        /// </summary>
        public int Total
        {
            get { return (this.m_nTotal); }
        }

        /// <summary>
        /// [ja] 処理中断の要求値。
        /// </summary>
        public bool Stop
        {
            get { return (this.m_bStop); }
            set { this.m_bStop = value; }
        }
    }
}
