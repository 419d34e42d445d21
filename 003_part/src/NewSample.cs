/*
 * Holds one bid record as plain get/set properties with no validation or derived values. Amounts
 * and the award rate are decimals, counts and ordering are ints, and dates and descriptive fields
 * stay strings. Every field keeps its language default (false, 0 or null) until it is set.
 */
using System.Windows.Forms;

namespace 入札探偵
{
    public class NewSample
    {
        private bool _jv;
        private string _gyousha;
        /// <summary>
        /// Contractor sort key. The company report in this document sorts and groups rows by a
        /// GyoushaOrder value, so records for one contractor should share the same number.
        /// </summary>
        private int _gyoushaOrder;
        private string _hachuusha;
        private string _hachuushaCode;
        private string _ousatsusha;
        private string _koushuKubun;
        private string _koujiKenmei;
        private string _koujiBasho;
        private string _rakusatsusha;
        /// <summary>
        /// Amount; the company report sums a Kingaku value into each contractor's total and casts
        /// it to int for display.
        /// </summary>
        private decimal _kingaku;
        private decimal _rakusatsuKingaku;
        private decimal _yoteiKingaku;
        /// <summary>
        /// Award count. The company report writes a row only when its RakusatsuKaisu is non-zero.
        /// </summary>
        private int _rakusatsuKaisu;
        private int _ousatsuKaisu;
        /// <summary>
        /// Stored as a fraction, not a percent: the report's "0.00%" format turns 0.9512 into
        /// 95.12%.
        /// </summary>
        private decimal _rakusatsuRitsu;
        /// <summary>
        /// Bid date kept as text, so no date parsing or checking happens here.
        /// </summary>
        private string _nyusatsuBi;
        private string _koujiGaiyou;
        private string _kouki;

        public bool JV 
        {
            get { return this._jv; }
            set { this._jv = value; }
        }

        /// <summary>
        /// 受注者の情報として利用
        /// </summary>
        public string Gyousha 
        {
            get { return this._gyousha; }
            set { this._gyousha = value; }
        }

        /// <summary>
        /// 受注者のソート順の情報
        /// </summary>
        public int GyoushaOrder
        {
            get { return this._gyoushaOrder; }
            set { this._gyoushaOrder = value; }
        }

        public string Hachuusha
        {
            get { return this._hachuusha; }
            set { this._hachuusha = value; }
        }

        public string HachuushaCode
        {
            get { return this._hachuushaCode; }
            set { this._hachuushaCode = value; }
        }

        public string Ousatsusha
        {
            get { return this._ousatsusha; }
            set { this._ousatsusha = value; }
        }

        public string KoushuKubun
        {
            get { return this._koushuKubun; }
            set { this._koushuKubun = value; }
        }

        public string KoujiKenmei
        {
            get { return this._koujiKenmei; }
            set { this._koujiKenmei = value; }
        }

        public string KoujiBasho
        {
            get { return this._koujiBasho; }
            set { this._koujiBasho = value; }
        }

        public string Rakusatsusha
        {
            get { return this._rakusatsusha; }
            set { this._rakusatsusha = value; }
        }

        public decimal Kingaku
        {
            get { return this._kingaku; }
            set { this._kingaku = value; }
        }

        public decimal RakusatsuKingaku
        {
            get { return this._rakusatsuKingaku; }
            set { this._rakusatsuKingaku = value; }
        }

        public decimal YoteiKingaku
        {
            get { return this._yoteiKingaku; }
            set { this._yoteiKingaku = value; }
        }

        public int RakusatsuKaisu
        {
            get { return this._rakusatsuKaisu; }
            set { this._rakusatsuKaisu = value; }
        }

        public int OusatsuKaisu
        {
            get { return this._ousatsuKaisu; }
            set { this._ousatsuKaisu = value; }
        }

        public decimal RakusatsuRitsu
        {
            get { return this._rakusatsuRitsu; }
            set { this._rakusatsuRitsu = value; }
        }

        public string NyusatsuBi
        {
            get { return this._nyusatsuBi; }
            set { this._nyusatsuBi = value; }

        }

        public string KoujiGaiyou
        {
            get { return this._koujiGaiyou; }
            set { this._koujiGaiyou = value; }

        }

        public string Kouki
        {
            get { return this._kouki; }
            set { this._kouki = value; }

        }
    }
}
