/*
 * Stores the user's list groups in a list that is serialized to ListGroups.xml under
 * LocalApplicationData\CompanyName\ProductName. One shared instance is loaded lazily. Read and
 * Write both replace that shared instance, so after reading or saving another file, Instance
 * returns that file's content. Static helpers recognise column values written as ●:[name] and pull
 * out the inner name. CheckDupplicateName tests whether a group name is already used by another
 * group with the same bidding-system format.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace 入札探偵
{
    public class ListGroups
    {
        /// <summary>
        /// XmlSerializer reads and writes this public field. For Read and Write to work, the class
        /// must stay public and keep its parameterless constructor.
        /// </summary>
        public List<ListGroup> GroupList = new List<ListGroup>();
        private static ListGroups _instance = null;
        /// <summary>
        /// The first access reads the default file. If that file is missing or cannot be read, the
        /// instance starts empty, and later accesses do not read the file again.
        /// </summary>
        public static ListGroups Instance
        {
            get
            {
                if(_instance == null)
                {
                    _instance = Read("");
                }
                return _instance;
            }
        }
        /// <summary>
        /// The pattern is anchored, so the whole value must have the form ●:[...]. For example,
        /// "●:[備考]" matches and "備考" does not.
        /// </summary>
        public static bool IsCustomColumn(string checkValue)
        {
            return System.Text.RegularExpressions.Regex.IsMatch(checkValue, @"^●:\[.*?\]$");
        }
        public static string GetCustomColumn(string value)
        {
            if (IsCustomColumn(value))
            {        
                // The lazy group still reaches the final "]" because of the $ anchor. For
                // "●:[a]b]" the method returns "a]b".
                var mt = System.Text.RegularExpressions.Regex.Match(value, @"^●:\[(.*?)\]$");
                return mt.Groups[1].Value;
            }
            else
            {
                return value;
            }

        }
        /// <summary>
        /// A missing file gives a new empty instance, whether or not a path was given. A file that
        /// fails to deserialize behaves differently: with an explicit path the exception is passed
        /// on, and with the default path an empty instance is returned instead.
        /// </summary>
        public static ListGroups Read(string inputFileName = "")
        {
            string configPath = System.IO.Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                string.Format(
                    @"{0}\{1}\{2}",
                    Application.CompanyName,
                    Application.ProductName,
                    "ListGroups.xml")
                );
            if (!"".Equals(inputFileName))
            {
                configPath = inputFileName;
            }
            if (!System.IO.File.Exists(configPath))
            {
                _instance = new ListGroups();
                return _instance;
            }
            System.Xml.Serialization.XmlSerializer serializer =
                new System.Xml.Serialization.XmlSerializer(typeof(ListGroups));
            try
            {
                using (System.IO.FileStream fs =
                    new System.IO.FileStream(configPath, System.IO.FileMode.Open))
                {
                    _instance = (ListGroups)serializer.Deserialize(fs);
                    return _instance;
                }
            }
            catch
            {
                if (!"".Equals(inputFileName))
                {
                    throw;
                }
                _instance = new ListGroups();
                return _instance;
            }
        }
        /// <summary>
        /// Creates the folder if it does not exist. FileMode.Create truncates any existing file, so
        /// the whole list is rewritten. The shared instance is replaced only after Serialize has
        /// finished.
        /// </summary>
        public static void Write(ListGroups groups, string outputFileName = "")
        {
            string configPath = System.IO.Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                string.Format(
                    @"{0}\{1}\{2}",
                    Application.CompanyName,
                    Application.ProductName,
                    "ListGroups.xml")
                );
            if (!"".Equals(outputFileName))
            {
                configPath = outputFileName;
            }
            string dirName = System.IO.Path.GetDirectoryName(configPath);
            if (!System.IO.Directory.Exists(dirName))
            {
                System.IO.Directory.CreateDirectory(dirName);
            }

            //XmlSerializerオブジェクトを作成
            System.Xml.Serialization.XmlSerializer serializer =
                new System.Xml.Serialization.XmlSerializer(typeof(ListGroups));
            //書き込むファイルを開く
            using (System.IO.FileStream fs =
                new System.IO.FileStream(configPath, System.IO.FileMode.Create))
            {
                //シリアル化し、XMLファイルに保存する
                serializer.Serialize(fs, groups);
                _instance = groups;
            }
        }
        /// <summary>
        /// Returns false when a different group object (compared by reference, so checkListGroup is
        /// skipped) has the same name and a format in the same bidding-system type; otherwise it
        /// returns true. The same name is allowed across different types. A Format that is not a
        /// CsvTitleType name makes Enum.Parse throw.
        /// </summary>
        public bool CheckDupplicateName(ListGroup checkListGroup, string newName, CsvNyusatsuSeidoType format)
        {
            foreach (var listGroup in GroupList)
            {
                if (listGroup != checkListGroup && newName.Equals(listGroup.Name))
                {
                    CsvTitleType csvTitleType = (CsvTitleType)Enum.Parse(typeof(CsvTitleType), listGroup.Format);
                    CsvNyusatsuSeidoType csvNyusatsuSeidoType = csvTitleType.GetCsvNyusatsuSeidoType();
                    if (csvNyusatsuSeidoType == format)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
