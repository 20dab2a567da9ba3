/*
 * Generic binary tree node carrying a value, a free tag and a GUID created when the node is built.
 * Setting Left or Right also sets the child's Parent, which raises ParentChanged, and Level and
 * FullPath walk those parent links up to the root. GetByValue searches downward using the value's
 * IComparable ordering. Dettach unlinks a node from its parent and, in some cases, lets its
 * sibling take the parent's place under the grandparent.
 */
namespace Telerik.WinControls.Docking
{
    using System;

    /// <summary>
    /// BinaryTreeMode
    /// </summary>
    public class BinaryNode<T>
    {
        BinaryNode<T> parent;
        BinaryNode<T> left;
        BinaryNode<T> right;
        T objValue;
        object tag;
        Guid guid;

        public BinaryNode()
        {
            // The GUID is fixed for the node's lifetime and identifies it in FullPath.
            guid = Guid.NewGuid();
        }

        /// <summary>
        /// Occurs when ParetnChanged
        /// </summary>
        public event EventHandler ParentChanged;

        /// <summary>
        /// Gets or sets Parent
        /// </summary>
        public BinaryNode<T> Parent
        {
            get
            {
                return parent;
            }
            set
            {
                // The event fires on every set, even when the same parent is assigned again.
                parent = value;
                if (ParentChanged != null)
                    ParentChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Occurs when ValueChanged
        /// </summary>
        public event EventHandler ValueChanged;

        /// <summary>
        /// Gets or sets Value
        /// </summary>
        public T Value
        {
            get
            {
                return objValue;
            }
            set
            {
                // The event fires on every set, even when the value does not change.
                objValue = value;
                if (ValueChanged != null)
                    ValueChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Gets or sets Tag
        /// </summary>
        public object Tag
        {
            get
            {
                return tag;
            }
            set
            {
                tag = value;
            }
        }

        /// <summary>
        /// Gets GUID
        /// </summary>
        public Guid Guid
        {
            get
            {
                return guid;
            }
        }

        public override string ToString()
        {
            if (objValue != null)
                return objValue.ToString();

            return base.ToString();
        }

        /// <summary>
        /// Gets IsLeaf
        /// </summary>
        public bool IsLeaf
        {
            get
            {
                return left == null && right == null;
            }
        }

        /// <summary>
        /// Gets or sets Left node
        /// </summary>
        public BinaryNode<T> Left
        {
            get
            {
                return left;
            }
            set
            {
                left = value;
                // Assigning null clears the slot but leaves the old child's Parent pointing here.
                if (value != null)
                    left.Parent = this;
            }
        }

        public BinaryNode<T> Right
        {
            get
            {
                return right;
            }
            set
            {
                right = value;
                if (value != null)
                    right.Parent = this;
            }
        }

        /// <summary>
        /// Gets Level
        /// </summary>
        public int Level
        {
            get
            {
                // Counts ancestors: a root is at level 0, its children at level 1.
                BinaryNode<T> item = parent;

                int result = 0;
                for (; item != null; item = item.parent)
                {
                    result++;
                }
                return result;
            }
        }

        /// <summary>
        /// Gets FullPath
        /// </summary>
        public string FullPath
        {
            get
            {
                BinaryNode<T> item = parent;
                // Starts with this node's GUID and appends each ancestor's up to the root, giving
                // "self >> parent >> root" for a node two levels down.
                string str = guid.ToString();

                for (; item != null; item = item.parent)
                {
                    str = str + " >> " + item.guid.ToString();
                }
                return str;
            }
        }

        public BinaryNode<T> GetByValue(object val)
        {
            // A value that is not IComparable ends the search with null, without looking at the
            // children.
            IComparable comparable = objValue as IComparable;
            if (comparable == null) return null;

            if (comparable.CompareTo(val) == 0) return this;

            BinaryNode<T> node = null;

            // When this node's value is greater than val the search goes right, otherwise left;
            // for value 5 and val 3, CompareTo is positive so the right child is searched. Null is
            // returned when that branch is empty.
            if (comparable.CompareTo(val) > 0)
            {
                node = right;
            }
            else
            {
                node = left;
            }

            if (node != null)
                return node.GetByValue(val);

            return node;
        }

        public void Dettach()
        {
            // For a node at least two levels down that is a left child with a right sibling, the
            // sibling replaces the parent in the grandparent's slot; the right-child case mirrors
            // this.
            if(this.Level > 1 && this.Parent != null)
            {
                if(Parent.Left == this)
                {
                    if(Parent.Right != null && Parent.Parent != null)
                    {
                        if (Parent.Parent.Left == Parent)
                        {
                            Parent.Parent.Left = Parent.Right;
                        }
                        else
                        {
                            Parent.Parent.Right = Parent.Right;
                        }
                    }
                }
                else
                {
                    if (Parent.Left != null && Parent.Parent != null)
                    {
                        if (Parent.Parent.Left == Parent)
                        {
                            Parent.Parent.Left = Parent.Left;
                        }
                        else
                        {
                            Parent.Parent.Right = Parent.Left;
                        }
                    }
                }
            }

            // This node is then cleared from its own parent's slot; its Parent reference itself is
            // not reset.
            if (Parent.Left == this)
                Parent.Left = null;
            else
                Parent.Right = null;
        }

        /// <summary>
        /// Keeps the default reference-based hash of object.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
