/*
 * Applies an XML script of edit commands to a list of view items. The name of each child element
 * picks the command: add, replace and insert build a new item from the element's type attribute,
 * and remove drops the item with the element's id. Merge re-deserializes the existing item with
 * that id from the element, and clear empties the list. Commands run in document order, so a clear
 * wipes whatever earlier elements added.
 */
using System;
using System.Text;
using System.Xml;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Utilities.Xml;

namespace DRANOVIK.DS3.Core.Views
{
    public abstract class BaseViewItemCollection<T> : BaseIdentifierCollection<T>, IXmlDeserializable where T : ViewItem
    {
        public virtual bool Deserialize(XmlNode node)
        {
            // Returns false for a null node; otherwise the node's children are applied as
            // commands.
            return node != null && Deserialize(node.ChildNodes);
        }

        public virtual bool Deserialize(XmlNodeList nodes)
        {
            // Unknown element names are ignored, and items whose type cannot be built or does not
            // fit T are skipped by continue; the method returns true whenever it finishes.
            foreach (XmlNode node in nodes)
            {
                string nodeId = XmlAttributeHelper.GetString(node, "id");
                
                switch (node.Name.ToLower())
                {
                    case "add":
                        T viewItem = DeserializeViewItemInstance(node);
                        if (viewItem == null) continue;
                        Add(viewItem);
                        break;
                    case "replace":
                        T viewItem2 = DeserializeViewItemInstance(node);
                        if (viewItem2 == null) continue;
                        ReplaceByID(viewItem2);
                        break;
                    case "insert":
                        T viewItem3 = DeserializeViewItemInstance(node);
                        if (viewItem3 == null) continue;
                        // The position comes from the element's position attribute and goes to
                        // Insert unchecked.
                        int position = XmlAttributeHelper.GetInt32(node, "position");
                        Insert(position, viewItem3);
                        break;
                    case "remove":
                        RemoveByID(nodeId);
                        break;
                    case "merge":
                        T viewItem4 = FindByID(nodeId);
                        // Merge keeps the existing object in place and lets its own Deserialize
                        // overwrite fields from the element, so an item can change without being
                        // replaced; an unknown id is skipped.
                        if (viewItem4 == null) continue;
                        viewItem4.Deserialize(node);
                        break;
                    case "clear":
                        Clear();
                        break;
                }
            }
            return true;
        }

        protected virtual T DeserializeViewItemInstance(XmlNode node)
        {
            string type = XmlAttributeHelper.GetString(node, "type");

            if (!String.IsNullOrEmpty(type))
            {
                ViewItem instance = null;
                switch (type.ToLower())
                {
                    case "view":
                        instance = new View();
                        break;
                    case "item":
                        instance = new ViewItem();
                        break;
                    case "editor":
                        instance = new ViewEditor();
                        break;
                    case "group":
                        instance = new ViewGroup();
                        break;
                    case "table":
                        instance = new ViewTable();
                        break;
                }

                // The as-cast returns null for instances that are not a T, for example a "group"
                // in a ViewCollection, since ViewGroup is a base of View rather than a View. An
                // unknown type leaves instance null and also yields null.
                T view = instance as T;
                if (view != null)
                {
                    view.Deserialize(node);
                    return view;
                }
            }
            return default(T);
        }
    }
}
