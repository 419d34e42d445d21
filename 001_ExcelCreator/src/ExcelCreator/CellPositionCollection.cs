using System;
using System.Collections;

namespace ExcelCreator
{
    /// <summary>
    /// [ja] CellPositionを保持するバッファです。
    /// </summary>
    [SerializableAttribute()]
    public class CellPositionCollection : ArrayList
    {
        /// <summary>
        /// [ja] グループ名。
        /// </summary>
        private string name;

        /// <summary>
        /// [ja] コンストラクタです。
        /// </summary>
        public CellPositionCollection() : base()
        {
            this.Initialize();
        }

        /// <summary>
        /// [ja] コンストラクタです。
        /// </summary>
        /// <param name="setname"> セルグループ名</param>
        public CellPositionCollection(string setname) : base()
        {
            this.Initialize();
            this.name = setname;
        }


        /// <summary>
        /// [ja] 初期化を行います。
        /// </summary>
        private void Initialize()
        {
            this.name = "";
        }


        /// <summary>
        /// [ja] セルグループ名称。
        /// </summary>
        /// <value><para> セルグループ名称。</para>
        /// <para> [get] 指定された名前を返します。
        /// 前回指定された名称が返ります。</para>
        /// </value>
        public string Name
        {
            get { return (this.name); }
        }
    }
}
