/*
 * Represents a numbered PDF object that holds one value, and defines the value types it can hold:
 * references to other objects, arrays, strings with an optional encoding, and dictionaries. The
 * Value and Dictionary setters keep the held value and the typed dictionary view in step, so both
 * always point to the same instance. A dictionary keeps its keys in insertion order alongside a
 * hash lookup. ToString gives the object header only when a number has been set.
 */
using System;
using System.Collections;
using System.Text;
using System.Drawing.Imaging;
using System.Security.Cryptography;

namespace JalvoRia.PDF.Objects
{
    public class PDFObject : ObjectBase, IDisposable
    {
        /// <summary>
        /// Holds any value. When it is a DictionaryObject, m_Dictionary refers to the same
        /// instance; otherwise m_Dictionary is null.
        /// </summary>
        protected object m_Value;
        protected DictionaryObject m_Dictionary;
        /// <summary>
        /// Zero means the object has no number, and ToString then returns an empty string.
        /// </summary>
        internal int m_Number = 0;

        public class ReferenceObject : ObjectBase
        {
            protected PDFObject m_Object;

            public ReferenceObject()
            {
            }
            public ReferenceObject(PDFObject obj)
            {
                m_Object = obj;
            }

            public PDFObject Object
            {
                get 
                {
                    return m_Object;
                }
            }
        }

        public class ArrayObject : ObjectBase
        {
            protected ArrayList m_Values = new ArrayList();

            public ArrayObject()
            {
            }
            public ArrayObject(params object[] vals)
            {
                m_Values.AddRange(vals);
            }

            public ArrayList Values
            {
                get 
                {
                    return m_Values;
                }
            }
        }
        public class StringObject : ObjectBase
        {
            protected string m_Value;
            /// <summary>
            /// Stays null when the one-argument constructor is used, because that constructor
            /// passes null for the encoding.
            /// </summary>
            public Encoding  Encoding = null;

            public StringObject()
            {

            }
            public StringObject(string str) : this(str, null)
            {
            }
            public StringObject(string str, Encoding enc)
            {
                m_Value = str;
                Encoding = enc;
            }
            public string Value
            {
                get
                {
                    return m_Value;
                }
                set
                {
                    m_Value = value;
                }
            }
        }
        public class DictionaryObject : ObjectBase
        {
            /// <summary>
            /// Records keys in the order they were first added, since the Hashtable does not keep
            /// any order. Keys returns this list rather than the table's keys.
            /// </summary>
            internal ArrayList m_Items = new ArrayList();
            protected string m_String = "";
            protected Hashtable m_Values = new Hashtable();

            public DictionaryObject()
            {
            }

            public object this[string key]
            {
                get
                {
                    return m_Values[key];
                }
                set
                {
                    // Replacing an existing key does not touch m_Items, so each key is listed once
                    // and keeps its first position.
                    if (m_Values.ContainsKey(key))
                    {
                        m_Values[key] = value;
                    }
                    else
                    {
                        m_Items.Add(key);
                        m_Values.Add(key, value);
                    }
                }
            }

            public ICollection Keys
            {
                get
                {
                    return m_Items;
                }
            }

            public void Remove(string key)
            {
                // Both collections must be updated together so Keys and the lookup stay in step.
                // Removing an absent key changes neither.
                m_Items.Remove(key);
                m_Values.Remove(key);
            }
            public bool ContainsKey(string key)
            {
                return m_Values.ContainsKey(key);
            }
            public void Clear()
            {
                m_Items.Clear();
                m_Values.Clear();
            }
        }

        public PDFObject()
        {
        }
        public virtual void Dispose()
        {
        }
        public override string ToString()
        {
            if (this.Number != 0)
            {
                // For example, number 7 gives "7 0 obj", because the generation part is always
                // written as 0.
                return this.Number + " 0 obj";
            }
            else
            {
                return "";
            }
        }

        public virtual void Commit()
        {
        }

        // read only
        public int Number
        {
            get
            {
                return m_Number;
            }
        }

        // read/write
        internal object Value
        {
            get
            {
                return m_Value;
            }
            set
            {
                m_Value = value;
                // A non-dictionary value clears the typed view. For example, assigning a
                // StringObject makes Dictionary return null.
                if (value is DictionaryObject)
                {
                    m_Dictionary = (DictionaryObject)value;
                }
                else
                {
                    m_Dictionary = null;
                }
            }
        }

        public DictionaryObject Dictionary
        {
            get
            {
                return m_Dictionary;
            }
            set
            {
                // Setting the dictionary also replaces the held value, and setting null clears
                // both.
                m_Value = m_Dictionary = value;
            }
        }
    }
}
