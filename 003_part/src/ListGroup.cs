/*
 * Names a group that holds a Format string and a list of list names; DisplayName just echoes Name.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace 入札探偵
{
    public class ListGroup
    {
        public string Name;
        public string Format;
        public List<string> ListNames = new List<string>();

        public ListGroup() { }

        public ListGroup(string name)
        {
            this.Name = name;
        }

        /// <summary>
        /// Returns Name unchanged, which is null for a group built with the parameterless
        /// constructor.
        /// </summary>
        public string DisplayName
        {
            get
            {
                return this.Name;
            }
        }
    }
}
