/*
 * Keeps one shared IchiranhyoPrintouts object, a list of IchiranhyoPrintout entries, saved as XML
 * in a CompanyName\ProductName folder under the user's local application data. Instance loads it
 * lazily through Read on first access. Read and Write both replace the shared _instance, so after
 * Write the in-memory copy is the object just saved. A missing or unreadable file gives an empty
 * list rather than an error.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;

using System.Windows.Forms;

namespace 入札探偵
{
    public class IchiranhyoPrintouts
    {
        /// <summary>
        /// Shared copy; assigned only by Read and Write, and used by Instance.
        /// </summary>
        private static IchiranhyoPrintouts _instance;

        public List<IchiranhyoPrintout> IchiranhyoPrintoutList = new List<IchiranhyoPrintout>();

        public static IchiranhyoPrintouts Instance
        {
            get
            {
                // The first access reads the file; later accesses return the cached object until
                // Read or Write replaces it.
                if (_instance == null)
                {
                    _instance = Read();
                }

                return _instance;
            }
        }

        public static IchiranhyoPrintouts Read()
        {
            string relativePath = string.Format(@"{0}\{1}\{2}",
                Application.CompanyName, Application.ProductName, "IchiranhyoPrintout.xml");
            string filePath = Path.Combine(Environment.GetFolderPath(
                Environment.SpecialFolder.LocalApplicationData), relativePath);

            // A file that has never been written is not an error; callers get an empty list, and
            // it becomes the shared instance.
            if (!File.Exists(filePath))
            {
                _instance = new IchiranhyoPrintouts();
                return _instance;
            }

            var xmlSerializer = new XmlSerializer(typeof(IchiranhyoPrintouts));

            try
            {
                using (FileStream stream = new FileStream(filePath, FileMode.Open))
                {
                    _instance = (IchiranhyoPrintouts)xmlSerializer.Deserialize(stream);
                }
            }
            catch
            {
                // Any deserialization or I/O failure falls back to an empty list, so a corrupt
                // file is ignored rather than reported.
                _instance = new IchiranhyoPrintouts();
            }

            return _instance;
        }

        public static void Write(IchiranhyoPrintouts printoutControl)
        {
            string relativePath = string.Format(@"{0}\{1}\{2}",
                Application.CompanyName, Application.ProductName,
                "IchiranhyoPrintout.xml");

            string filePath = Path.Combine(Environment.GetFolderPath(
                Environment.SpecialFolder.LocalApplicationData), relativePath);

            string dirName = Path.GetDirectoryName(filePath);
            // Creates the CompanyName\ProductName folder on first save, because FileStream cannot
            // create missing directories.
            if (!Directory.Exists(dirName))
            {
                Directory.CreateDirectory(dirName);
            }

            var xmlSerializer = new XmlSerializer(typeof(IchiranhyoPrintouts));

            // FileMode.Create truncates an existing file, so the previous contents are fully
            // replaced.
            using (FileStream stream = new FileStream(filePath, FileMode.Create))
            {
                xmlSerializer.Serialize(stream, printoutControl);
                // Cached only after Serialize returns, so a failed save leaves the earlier
                // instance in place.
                _instance = printoutControl;
            }
        }
    }
}
