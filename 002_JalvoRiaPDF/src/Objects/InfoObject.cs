/*
 * Exposes a PDF document information dictionary as typed properties, storing each value as a
 * StringObject under its key and reading the text back through Get and GetString. Setting a
 * property to null removes its key, and the constructor stamps the current time as the creation
 * date.
 */
using System;

namespace JalvoRia.PDF.Objects
{
	// Section 10.2.1
	public class InfoObject : PDFObject
	{
		//-------- Constructors ------------------------------------------------
		internal InfoObject()
		{
			Dictionary = new PDFObject.DictionaryObject();
			// The date is stored as text via Set, and the CreationDate getter parses that text
			// back with DateTime.Parse.
			CreationDate = DateTime.Now;
		}

		//---------- MEMBERS -----------------------------------------------------
		public override string ToString()
		{
			return base.ToString() + "(Info)";
		}
		//---------- PROPERTIES --------------------------------------------------
		public string Title		
		{
			get
			{
				return GetString ("Title");
			}
			set
			{
				Set("Title", value);
			}
		}
		public string Author
		{
			get
			{
				return GetString ("Author");
			}
			set
			{
				Set("Author", value);
			}		
		}
		public string Subject
		{
			get
			{
				return GetString ("Subject");
			}
			set
			{
				Set("Subject", value);
			}		
		}
		public string Creator
		{
			get
			{
				return GetString ("Creator");
			}
			set
			{
				Set("Creator", value);
			}		
		}
		public string Producer
		{
			get
			{
				return GetString ("Producer");
			}
			set
			{
				Set("Producer", value);
			}		
		}
		public DateTime CreationDate
		{
			get
			{
				return DateTime.Parse(((PDFObject.StringObject)Get ("CreationDate")).Value);
			}
			set
			{
				Set("CreationDate", value);
			}		

		}

		//---------- INTERNALS ---------------------------------------------------
		protected object Get (string item)
		{
			object o;
			
			// use the underlying dictionary's hashtable for easy access.
			o = m_Dictionary[item];
			// A missing key yields an empty string rather than null.
			if (o != null) return o;
			return "";
		}
		protected string GetString(string item)
		{
			object o;

			o = Get(item);
			if (o is StringObject)
				return ((StringObject)o).Value;
			
			// Both absent keys and values that are not StringObject end up here, so callers get
			// null.
			return null;
		}
		protected void Set (string item, object val)
		{
			// Null removes the entry instead of storing empty text.
			if (val == null)
			{
				m_Dictionary.Remove(item);
				return;
			}
			// Every value, a DateTime included, is stored as a StringObject holding its ToString()
			// text.
			m_Dictionary[item] = new StringObject(val.ToString());
		}
	}
}
