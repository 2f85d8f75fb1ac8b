/*
 * A named node in a tree, where each Item can hold child Items to any depth.
 */
using System.Collections.Generic;

namespace GarmeNix.Models
{
    public class Item
    {
        private string name;
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        private IList<Item> children;
        public IList<Item> Children
        {
            get { return this.children; }
            set { this.children = value; }
        }

        /// <summary>
        /// Only the name is set; Children stays null until assigned, so check it before iterating.
        /// </summary>
        public Item(string name)
        {
            Name = name;
        }
    } 
}
