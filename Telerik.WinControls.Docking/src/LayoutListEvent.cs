using System;
using System.Windows.Forms;
using Telerik.WinControls.Design;
using Telerik.WinControls.UI;

namespace Telerik.WinControls.Docking
{
    ///<summary>
    ///Defines a list of possible change types that may occur in a <see cref="LayoutList"/> object.    
    ///</summary>
    public enum LayoutListChangeType
    {
        ///<summary>
        ///Specifies the <see cref="IDockable"/> object is added.
        ///</summary>
        Add,

        ///<summary>
        ///Specifies a range of <see cref="IDockable"/> objects is added.
        ///</summary>
        AddRange,

        ///<summary>
        ///Specifies a <see cref="IDockable.Pinned"/> property is changed.
        ///</summary>
        Pinned,
        
        ///<summary>
        ///Specifies the <see cref="IDockable"/> object is removed.
        ///</summary>
        Remove,

        ///<summary>
        ///Specifies the <see cref="LayoutList"/> is cleared.
        ///</summary>
        Clear,

        ///<summary>
        ///Specifies the current <see cref="LayoutList.ActiveElement"/> property is changed.
        ///</summary>
        ActiveElement,
        
        ///<summary>
        ///Specifies the <see cref="IDockable"/> object is inserted.
        ///</summary>
        Insert,

        ///<summary>
        ///Specifies the <see cref="IDockable"/> object is removed from the <see cref="LayoutList"/>.
        ///</summary>
        RemoveAt
    }
    
    ///<summary>
    ///Represents the method that handles a <see cref="LayoutList.LayoutListChanged"/> 
    ///event of a <see cref="LayoutList"/> object.
    ///Event containing the <see cref="LayoutList"/> that sends the event and data.
    ///</summary>
    public delegate void LayoutListEventHandler(object sender, LayoutListEventArgs e);
    ///<summary>
    ///The event data for a <see cref="LayoutList.LayoutListChanged"/> event.
    ///</summary>
    public class LayoutListEventArgs : EventArgs
    {
        private LayoutListChangeType listChangeType;
        private object[] context;

        ///<summary>
        ///Initialize the instance of the layout list event args.
        ///</summary>
        ///<param name="listChangeType"></param>
        ///<param name="context"></param>
        public LayoutListEventArgs(LayoutListChangeType listChangeType, object[] context)
        {
            this.listChangeType = listChangeType;
            this.context = context;
        }
                        
        ///<summary>
        /// Type of change that has occured in <see cref="LayoutList.LayoutListChanged"/> list 
        ///</summary>
        public LayoutListChangeType LayoutListChangeType
        {
            get { return listChangeType; }
        }

        /// <summary>
        /// Return the list of objects that contains informationabout the element that is changed.        
        /// </summary>
        public object[] Context
        {
            get { return context; }            
        }
    }
}
