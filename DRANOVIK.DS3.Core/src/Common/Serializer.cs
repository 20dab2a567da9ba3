using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using DRANOVIK.DS3.Utilities.Xml;

namespace DRANOVIK.DS3.Core.Common
{
    /// <summary>
    /// Writes objects into XML nodes and reads them back. Each object writes and reads its own
    /// fields through IXmlSerializable and IXmlDeserializable; the serializer creates the elements
    /// and the instances.
    /// </summary>
    /// <remarks>
    /// The items of a list are written with their class in a "type" attribute
    /// ("Namespace.Class, Assembly"), because a list may hold items of several classes, e.g.
    /// groups and single registrations. When the item type asked for is an interface or an
    /// abstract class, the instance is created from that attribute; otherwise the type asked for
    /// is created and the attribute is left to the item, for which "type" may mean something else
    /// (such as the data type of a setting).
    /// </remarks>
    public static class Serializer
    {
        #region Fields

        private const string TypeAttribute = "type";

        #endregion

        #region Serialize

        /// <summary>
        /// Lets the value write itself into the node itself, which may be a whole document.
        /// Returns false for a null node or value.
        /// </summary>
        public static bool Serialize(XmlNode node, IXmlSerializable value)
        {
            if (node != null && value != null)
            {
                return value.Serialize(node);
            }
            return false;
        }

        /// <summary>
        /// Creates a child element with the given name and lets the value write itself into it.
        /// A null value writes nothing.
        /// </summary>
        public static bool Serialize(XmlNode node, string name, IXmlSerializable value)
        {
            if (node != null && value != null)
            {
                return value.Serialize(XmlHelper.CreateChildNode(node, name));
            }
            return false;
        }

        /// <summary>
        /// Writes each item into its own child element with the given name, together with the
        /// item's class. Null items are skipped; an item that is not IXmlSerializable throws.
        /// </summary>
        public static bool SerializeList(XmlNode node, string itemName, IEnumerable items)
        {
            if (node != null && items != null)
            {
                foreach (IXmlSerializable item in items)
                {
                    if (item != null)
                    {
                        XmlNode itemNode = XmlHelper.CreateChildNode(node, itemName);
                        XmlAttributeHelper.SetValue(itemNode, TypeAttribute, GetTypeName(item.GetType()));
                        item.Serialize(itemNode);
                    }
                }
                return true;
            }
            return false;
        }

        #endregion

        #region Deserialize

        /// <summary>
        /// Creates a T and lets it read itself from the node itself, which may be a whole document.
        /// Returns null for a null node, when no instance can be created, or when the instance
        /// rejects the node.
        /// </summary>
        public static T Deserialize<T>(XmlNode node) where T : class, IXmlDeserializable
        {
            if (node != null)
            {
                T value = CreateInstance<T>(node);
                if (value != null && value.Deserialize(node))
                {
                    return value;
                }
            }
            return null;
        }

        /// <summary>
        /// Reads a T from the first child element with the given name; null when there is none.
        /// </summary>
        public static T Deserialize<T>(XmlNode node, string name) where T : class, IXmlDeserializable
        {
            if (node != null)
            {
                return Deserialize<T>(node.SelectSingleNode(name));
            }
            return null;
        }

        /// <summary>
        /// Lets an existing target read itself from the first child element with the given name.
        /// Returns false for a null node or target; a missing child is passed on as null.
        /// </summary>
        public static bool Deserialize(XmlNode node, string name, IXmlDeserializable target)
        {
            if (node != null && target != null)
            {
                return target.Deserialize(node.SelectSingleNode(name));
            }
            return false;
        }

        /// <summary>
        /// Reads a T from each child element with the given name and adds it to the list, after
        /// what the list already holds. The list is not generic, so a list of a narrower item type
        /// can be filled; an item it does not accept throws.
        /// </summary>
        public static bool DeserializeList<T>(XmlNode node, string itemName, IList list) where T : class, IXmlDeserializable
        {
            if (node != null && list != null)
            {
                foreach (XmlNode itemNode in node.SelectNodes(itemName))
                {
                    T item = Deserialize<T>(itemNode);
                    if (item != null)
                    {
                        list.Add(item);
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads a T from each child element of the node, whatever its name, and adds it to the
        /// list.
        /// </summary>
        public static bool DeserializeList<T, TList>(XmlNode node, TList list) where T : class, IXmlDeserializable where TList : ICollection<T>
        {
            if (node != null && list != null)
            {
                foreach (XmlNode itemNode in node.ChildNodes)
                {
                    if (itemNode.NodeType == XmlNodeType.Element)
                    {
                        T item = Deserialize<T>(itemNode);
                        if (item != null)
                        {
                            list.Add(item);
                        }
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Like the overload above, into a new list. Returns null for a null node.
        /// </summary>
        public static TList DeserializeList<T, TList>(XmlNode node) where T : class, IXmlDeserializable where TList : class, ICollection<T>, new()
        {
            if (node != null)
            {
                TList list = new TList();
                DeserializeList<T, TList>(node, list);
                return list;
            }
            return null;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// An interface or abstract class is created from the node's "type" attribute, and gives
        /// null when that is missing, unknown or not a T. Any other T is created directly.
        /// </summary>
        private static T CreateInstance<T>(XmlNode node) where T : class
        {
            Type type = typeof(T);
            if (type.IsInterface || type.IsAbstract)
            {
                return XmlAttributeHelper.GetTypeInstance<T>(node, TypeAttribute);
            }
            return (T)Activator.CreateInstance(type);
        }

        /// <summary>
        /// The class with its assembly name, so Type.GetType finds it from any assembly.
        /// </summary>
        private static string GetTypeName(Type type)
        {
            return type.FullName + ", " + type.Assembly.GetName().Name;
        }

        #endregion
    }
}
