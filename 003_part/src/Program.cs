using System;
using System.Windows.Forms;

namespace 入札探偵
{
    /// <summary>
    /// アプリケーションのメイン エントリ ポイントです。
    /// </summary>
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // 外観モードを有効化する
            Application.EnableVisualStyles();
            // テキストレンダリング方法を指定する。GDI を使用する既定（false）とする
            Application.SetCompatibleTextRenderingDefault(false);

            // メインフォームを表示する

            if (args.Length == 0)
            {
                // With no command-line argument the menu opens without a start value.
                Application.Run(new NewMenu());
                return;
            }

            // Only the first argument is passed to the menu; any further arguments are ignored.
            Application.Run(new NewMenu(args[0]));
        }
        
    }
}
