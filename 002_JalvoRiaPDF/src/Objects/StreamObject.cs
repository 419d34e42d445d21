/*
 * StreamObject keeps a PDF stream's bytes in a memory buffer alongside its dictionary and filter
 * choice, and ContentObject adds a text writer over that buffer for a page's content operators.
 * Data is placed with SetData or written through Writer. Commit then records the byte count as
 * Length, and Dispose releases the buffer and writer.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing.Imaging;
using System.Security.Cryptography;

namespace JalvoRia.PDF.Objects
{
    public class StreamObject : PDFObject
    {
        protected MemoryStream m_MemoryStream;
        protected Filter m_FilterType = Filter.Flate;
        public enum Filter
        {
            Raw = 0,
            Flate = 1,
            DCTDecode = 2
        };

        public StreamObject()
        {
            m_MemoryStream = new MemoryStream();
            this.Dictionary = new DictionaryObject();
        }

        public virtual byte[] GetStream() 
        {
            if (m_MemoryStream == null)
            {
                return null;
            }
            else
            {
                // GetBuffer can be longer than the data written; only the first GetStreamLength
                // bytes are content.
                return m_MemoryStream.GetBuffer();
            }
        }
        public virtual int GetStreamLength()
        {
            if (m_MemoryStream == null)
            {
                return 0;
            }
            else
            {
                return (int)m_MemoryStream.Length;
            }
        }

        internal void SetData(byte[] data)
        {
            // Truncating first makes each call replace the content instead of appending to it.
            m_MemoryStream.SetLength(0);
            m_MemoryStream.Write(data, 0, data.Length);
        }

        public override void Dispose()
        {
            if (m_MemoryStream != null) m_MemoryStream.Close();
            m_MemoryStream = null;
        }
        public override void Commit()
        {
            // Commit reads the live stream, so it has to come after the last write and before
            // Dispose.
            this.Dictionary["Length"] = m_MemoryStream.Length;
        }

        public Filter FilterType
        {
            get
            {
                return m_FilterType;
            }
            set
            {
                m_FilterType = value;
            }
        }
    }
    public class ContentObject : StreamObject
    {
        protected TextWriter m_Writer;
        protected PageObject m_Page;

        internal ContentObject()
        {
        }
        internal ContentObject(PageObject page)
        {
            m_Page = page;
            this.Dictionary = new DictionaryObject();
            m_MemoryStream = new MemoryStream();
            // Code page 1252 writes each character as one byte, so Length matches the number of
            // characters written.
            m_Writer = new StreamWriter(m_MemoryStream, Encoding.GetEncoding(1252));
        }

        public override string ToString()
        {
            return base.ToString() + "(Content)";
        }
        public override void Commit()
        {
            // Flushing first moves buffered text into the stream so the Length set by base.Commit
            // counts it.
            m_Writer.Flush();
            base.Commit();
        }
        public override void Dispose()
        {
            if (m_Writer != null) m_Writer.Close();
            m_Writer = null;
            if (this.Dictionary != null) this.Dictionary.Clear();
            this.Dictionary = null;
            base.Dispose();
        }

        public TextWriter Writer
        {
            get
            {
                // The writer is null after Dispose or when the parameterless constructor was used.
                if (m_Writer == null)
                {
                    throw new Exception.ErrAlreadyProcess();
                }
                return m_Writer;
            }
        }
    }
}
