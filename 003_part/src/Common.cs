/*
 * Copies an embedded Excel template for a named report type into a temporary file, then lets the
 * user choose where to save it and opens the saved file with the application registered for its
 * extension. Report code calls GetOutputFile to get the temporary copy and fills it in. It then
 * calls MoveTemporaryFile to move the copy to the chosen path, or to discard it, and passes the
 * returned path to FileOpen. FileOpen first asks FindAssociatedExecutableFile whether the registry
 * has an open command for the extension, and only then starts the file. SplitOsatsusha is
 * separate: it breaks a bidder-name string into single company names and expands names ending in
 * ＪＶ into their member companies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Reflection;
using Microsoft.Win32;

namespace 入札探偵
{
    public class Common
    {
        /// <summary>
        /// Maps a report type name to its template file name, writes that template's bytes into a
        /// new temporary file and returns that file's path. The fileSize parameter is not read.
        /// </summary>
        public static string GetOutputFile(string fileTypeName, string fileSize = "")
        {
            string outputFileName = "";
            if ("一覧表".Equals(fileTypeName))
            {
                outputFileName = "一覧表.xls";
            }
            else if ("発注者別集計表".Equals(fileTypeName))
            {
                outputFileName = "発注者別集計表.xls";
            }
            else if ("発注者グループ別集計表".Equals(fileTypeName))
            {
                outputFileName = "発注者グループ別集計表.xls";
            }
            else if ("年間月別集計表".Equals(fileTypeName))
            {
                outputFileName = "年間月別集計表.xls";
            }
            else if ("企業別受注一覧集計表".Equals(fileTypeName))
            {
                outputFileName = "企業別受注一覧集計表.xls";
            }
            else if ("工事案件別受注・応札一覧".Equals(fileTypeName))
            {
                outputFileName = "工事案件別受注・応札一覧.xls";
            }
            // A name that is not one of the six report types returns null before any temporary
            // file is created.
            if ("".Equals(outputFileName))
            {
                return null;
            }
            // GetTempFileName already creates an empty file on disk, so the FileStream below opens
            // an existing file and writes over it.
            string outputFile = System.IO.Path.GetTempFileName();

            System.Reflection.Assembly myAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            // The resource name is the fixed prefix plus the template file name, so each template
            // must be embedded under exactly that name.
            using (Stream templateStream = myAssembly.GetManifestResourceStream(string.Format("入札探偵.ExcelTemplates.{0}", outputFileName)))
            {
                //ユーザーの環境への配置
                System.IO.BinaryReader reader = new System.IO.BinaryReader(templateStream);
                using (FileStream fs = new FileStream(outputFile, FileMode.OpenOrCreate, FileAccess.Write))
                {
                    System.IO.BinaryWriter writer = new System.IO.BinaryWriter(fs);
                    // Copies in 8192-byte blocks, and a short read marks the end of the stream. A
                    // 20,000-byte template reads 8192, 8192 and 3616 bytes: the loop writes the
                    // first two blocks and the Write after the loop writes the last. A template
                    // that is an exact multiple of 8192 ends with an empty read, and that final
                    // Write adds nothing.
                    int wkSize = 1024 * 8;
                    byte[] Buffer = reader.ReadBytes(wkSize);
                    while (Buffer.Length == wkSize)
                    {
                        writer.Write(Buffer);
                        Buffer = reader.ReadBytes(wkSize);
                    }
                    writer.Write(Buffer);
                    writer.Flush();
                    writer.Close();
                }
                reader.Close();
            }
            return outputFile;
        }

        /// <summary>
        /// Returns the path the user saved to, or "" in two cases. For an unknown type it returns
        /// "" and leaves the temporary file in place. If the user cancels, it deletes the temporary
        /// file and returns "".
        /// </summary>
        public static string MoveTemporaryFile(string temporaryFileName, string outputFileType)
        {
            string initialFileName = "";
            if ("一覧表".Equals(outputFileType))
            {
                initialFileName = "一覧表.xls";
            }
            else if ("発注者別集計表".Equals(outputFileType))
            {
                initialFileName = "発注者別集計表.xls";
            }
            else if ("発注者グループ別集計表".Equals(outputFileType))
            {
                initialFileName = "発注者グループ別集計表.xls";
            }
            else if ("年間月別集計表".Equals(outputFileType))
            {
                initialFileName = "年間月別集計表.xls";
            }
            else if ("企業別受注一覧集計表".Equals(outputFileType))
            {
                initialFileName = "企業別受注一覧集計表.xls";
            }
            else if ("工事案件別受注・応札一覧".Equals(outputFileType))
            {
                initialFileName = "工事案件別受注・応札一覧.xls";
            }

            if ("".Equals(initialFileName))
            {
                return "";
            }
            string outputFileName = "";
            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                sfd.DefaultExt = "*.xls";
                sfd.FileName = initialFileName;
                sfd.AddExtension = true;
                sfd.CheckPathExists = true;
                sfd.Filter = "Excel File (*.xls)|*.xls";
                sfd.FilterIndex = 0;
                sfd.Title = string.Format("{0}ファイルの保存", outputFileType);
                DialogResult result = sfd.ShowDialog();
                // Loops while the user confirms. The loop ends if the chosen file does not exist
                // or if it was deleted. If deleting throws, for example because the file is open
                // elsewhere, a message is shown and the dialog opens again, so result always holds
                // the latest answer.
                while (result == DialogResult.OK)
                {
                    if (!File.Exists(sfd.FileName))
                    {
                        // 選択されたファイルが存在しないので、そのままファイル作成へ
                        break;
                    }
                    bool blDelete = true;
                    try
                    {
                        File.Delete(sfd.FileName);
                    }
                    catch(Exception ex)
                    {
                        blDelete = false;
                        Console.Write(ex.Message);
                    }
                    if (blDelete)
                    {
                        // ファイルが存在したが削除成功したので、そのままファイル作成に進む
                        break;
                    }
                    MessageBox.Show("ファイルの上書きに失敗しました。ファイルを再度選択してください");
                    result = sfd.ShowDialog();
                }
                if (result == DialogResult.OK)
                {
                    // ファイル作成へ
                    File.Move(temporaryFileName, sfd.FileName);
                    outputFileName = sfd.FileName;
                }
                else
                {
                    // 新規作成ファイルはゴミファイルなので、削除する
                    File.Delete(temporaryFileName);
                }
            }
            return outputFileName;
        }

        /// <summary>
        /// Returns false, after showing a message, in three cases: the registry has no command for
        /// the extension, starting the file raises Win32Exception, or any other exception occurs
        /// (shown with its stack trace). The process is started with the document path itself as
        /// FileName and the "open" verb.
        /// </summary>
        public static bool FileOpen(string outputFileName)
        {
            try
            {
                string executeApplication = FindAssociatedExecutableFile(outputFileName, "Open");
                if ("".Equals(executeApplication))
                {
                    MessageBox.Show(string.Format("ファイルに関連付けられたアプリケーションが見つかりません\n作成されているファイル\n{0}\nを参照してください", outputFileName));
                    return false;
                }
                using (System.Diagnostics.Process p = new System.Diagnostics.Process())
                {
                    p.StartInfo.FileName = outputFileName;
                    p.StartInfo.Verb = "open";
                    try
                    {
                        p.Start();
                    }
                    catch(System.ComponentModel.Win32Exception)
                    {
                        MessageBox.Show(string.Format("ファイルに関連付けられたアプリケーションが見つかりません\n下記にファイルを保存しましたので\nそちらのファイルからの表示をお願いします\n\n{0}", outputFileName));
                        return false;

                    }
                }
                
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("{0}\n{1}", ex.Message, ex.StackTrace));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads the default value of HKCR\&lt;extension&gt;, which names the file type. It then
        /// reads the default value of HKCR\&lt;that type&gt;\shell\&lt;extra&gt;\command and
        /// returns it as a command-line string. Returns "" if either key is missing.
        /// </summary>
        public static string FindAssociatedExecutableFile(string targetFileName, string extra = "Open")
        {
            string ext = Path.GetExtension(targetFileName);
            RegistryKey regKey1 = Registry.ClassesRoot.OpenSubKey(ext);
            if (regKey1 == null)
            {
                return "";
            }
            Object objType = regKey1.GetValue("");
            regKey1.Close();
            RegistryKey regKey2 = Registry.ClassesRoot.OpenSubKey(string.Format("{0}\\shell\\{1}\\command", objType, extra));
            if(regKey2 == null)
            {
                return "";
            }
            string strExePath = regKey2.GetValue("").ToString();
            regKey2.Close();
            return strExePath;
        }

        /// <summary>
        /// 応札者名を分割して返却する（汎用）
        /// </summary>
        public static string[] SplitOsatsusha(string companyNamesOriginal, CsvVersionType version)
        {
            // Names are returned in input order, and each ＪＶ entry is replaced in place by its
            // member names.
            List<string> companyNames = new List<string>();

            // Both CSV versions split joint-venture members on "・".
            List<string> withoutJVColumns = new List<string>();
            if (version == CsvVersionType.New)
            {
                withoutJVColumns.Add("・");
            }
            else if (version == CsvVersionType.Old)
            {
                withoutJVColumns.Add("・");
            }

            // Splits on the ideographic comma and on the ASCII space only. For "甲建設、乙・丙ＪＶ" the
            // parts are "甲建設" and "乙・丙ＪＶ". The second part matches the ＪＶ pattern, its capture
            // "乙・丙" splits into "乙" and "丙", and the result is [甲建設, 乙, 丙].
            string[] companyNamesOriginalArray = companyNamesOriginal.Split(new string[] { "、", " " }, StringSplitOptions.None);
            foreach (string companyNameOriginal in companyNamesOriginalArray)
            {
                string companyName = companyNameOriginal;
                Match ma = Regex.Match(companyName, "^(.*?)ＪＶ$");
                if (ma.Success)
                {
                    companyName = ma.Groups[1].Value.ToString();
                    string[] jvSplitCompanyNames = companyName.Split(withoutJVColumns.ToArray(), StringSplitOptions.None);
                    foreach (string jvSplitCompanyName in jvSplitCompanyNames)
                    {
                        // Fragments made only of whitespace, for example from two separators in a
                        // row, are dropped. Kept fragments are not trimmed.
                        if (!"".Equals(jvSplitCompanyName.Trim()))
                        {
                            companyNames.Add(jvSplitCompanyName);
                        }
                    }
                }
                else
                {
                    if (!"".Equals(companyName.Trim()))
                    {
                        companyNames.Add(companyName);
                    }
                }
            }
            return companyNames.ToArray();
        }
    }
}
