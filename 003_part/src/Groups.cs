/*
 * Keeps the application's company groups as a lazily loaded singleton that round-trips through XML
 * serialization. Read and Write default to Groups.xml under the local application data folder, in
 * a subfolder named after the company and product. Either method can be pointed at another file
 * for import or export. Every Read and every successful Write replaces the cached instance, so
 * Instance reflects whatever was loaded or saved last, including an imported or exported file.
 */
using System;
using System.Xml.Serialization;
using System.Xml;
using System.IO;

namespace 入札探偵 {
    /// <summary>
    /// 指定企業一覧の指定企業一覧印刷用
    /// </summary>
    public class IchiranhyoPrintout
    {
        /// <summary>
        /// Name and Format start as null, while SelectPaperSize and SortOrder start as empty
        /// strings.
        /// </summary>
        public string Name;
        public string Format;
        public string SelectPaperSize = "";
        public string SortOrder = "";
        public IchiranhyoPrintout()
        {
        }

        public IchiranhyoPrintout(string name)
        {
            this.Name = name;
        }
    }

    /// <summary>
    /// グループ一覧
    /// </summary>
    [XmlRoot("Groups")]
    public class Groups
    {
        private static Groups _instance = null;

        /// <summary>
        /// The first access loads from the default file through Read; later accesses return the
        /// cached object until Read or Write replaces it.
        /// </summary>
        public static Groups Instance
        {
            get
            {
                if (_instance == null)
                    _instance = Read();

                return _instance;
            }
        }

        /// <summary>
        /// XMLファイルを読み込んでインスタンスを返却します。
        /// </summary>
        public static Groups Read(string inputFileName = "")
        {
            string path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                string.Format("{0}\\{1}\\{2}", System.Windows.Forms.Application.CompanyName, System.Windows.Forms.Application.ProductName, "Groups.xml"));

            // A missing default file is not an error: an empty Groups is cached and returned.
            if (!File.Exists(path) && "".Equals(inputFileName))
            {
                _instance = new Groups();
                return _instance;
            }

            if (!"".Equals(inputFileName))
            {
                path = inputFileName;
            }

            System.Xml.Serialization.XmlSerializer ser =
                new System.Xml.Serialization.XmlSerializer(typeof(Groups));
            try
            {
                using (System.IO.FileStream fs = new System.IO.FileStream(
                    path, System.IO.FileMode.Open))
                {
                    _instance  = (Groups)ser.Deserialize(fs);
                    return _instance;
                }
            }
            catch
            {
                // Failures reading an explicitly named file reach the caller, while an unreadable
                // or malformed default file yields an empty Groups instead.
                if (!"".Equals(inputFileName))
                {
                    throw;
                }

                _instance = new Groups();
                return _instance;
            }
        }

        /// <summary>
        /// XMLファイルへデータを出力します。
        /// </summary>
        /// <param name="groups">グループ一覧</param>
        public static void Write(Groups groups, string outputFileName = "")
        {
            string path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                string.Format("{0}\\{1}\\{2}", System.Windows.Forms.Application.CompanyName, System.Windows.Forms.Application.ProductName, "Groups.xml"));

            if (!"".Equals(outputFileName))
            {
                path = outputFileName;
            }

            string dir = System.IO.Path.GetDirectoryName(path);
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }

            System.Xml.Serialization.XmlSerializer ser =
                new System.Xml.Serialization.XmlSerializer(typeof(Groups));

            // FileMode.Create truncates an existing file, and the cache is updated only after
            // Serialize returns without throwing.
            using (System.IO.FileStream fs = new System.IO.FileStream(
                path, System.IO.FileMode.Create))
            {
                ser.Serialize(fs, groups);
                _instance = groups;
            }
        }

        /// <summary>
        /// Initialized here so a Groups built by the constructor has a list to iterate.
        /// </summary>
        public System.Collections.Generic.List<Group> GroupList = new System.Collections.Generic.List<Group>();

        /// <summary>
        /// グループ名の重複チェック
        /// </summary>
        /// <param name="checkGroup">指定グループ。指定グループ内の名前重複は許す</param>
        public bool CheckDupplicateName(Group checkGroup, string newName)
        {
            foreach (Group group in this.GroupList)
            {
                // Returns true when newName is free to use. Comparison is by reference, so only
                // the given object is skipped. Names are matched with case-sensitive ordinal
                // equality, and a null newName throws once the list has an entry.
                if (group == checkGroup) continue;

                if (newName.Equals(group.Name))
                    return false;
            }

            return true;
        }
    }
}
