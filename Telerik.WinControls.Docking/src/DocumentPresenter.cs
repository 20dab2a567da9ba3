/*
 * Keeps an ordered list of dockable items that reports every change through a LayoutListChanged
 * event, and builds on that list a group of tool windows that acts as one dockable unit.
 * LayoutableCollection<T> wraps a List<T>. Each mutating call changes the list first and then
 * raises LayoutListChanged with a change type and a small object[] context, so handlers always see
 * the list already updated. LayoutList adds dock state, position, sizes and bounds, and raises
 * PropertyChanged on each real change. It forwards Text and Activate to its active element or,
 * when there is none, to its first item. A manager or site given through SetDockManager or
 * SetDockingSite is passed down to every item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using Telerik.WinControls;
using Telerik.WinControls.Layouts;
using Telerik.WinControls.Design;
using Telerik.WinControls.Primitives;
using Telerik.WinControls.Docking;
using Telerik.WinControls.UI;
using Telerik.WinControls.Themes.Design;
using Telerik.WinControls.UI.Docking;

namespace Telerik.WinControls.Docking
{
    /// <summary>
    /// Wraps a private List&lt;T&gt; and reports each mutation through LayoutListChanged; reads and
    /// enumeration pass straight to the inner list and raise nothing.
    /// </summary>
    public class LayoutableCollection<T> : IList<T>, INotifyPropertyChanged
    {
        /// <summary>
        /// Keys into the EventHandlerList; static fields of a generic class exist once per
        /// constructed type, so each T gets its own pair from the static constructor.
        /// </summary>
        private static readonly object LayoutListChangedEventKey;
        private static readonly object PropertyChangedEventKey;
        /// <summary>
        /// Created on first use by Events, so an instance that never has subscribers never
        /// allocates it.
        /// </summary>
        private EventHandlerList events;
		List<T> items;
        
        /// <summary>
        /// Handlers for this class's events and for subclass events such as ActiveElementChanged
        /// all live in this one list, each under its own key.
        /// </summary>
        protected EventHandlerList Events
        {
            get
            {
                if (events == null)
                {
                    events = new EventHandlerList();
                }
                return events;
            }
        }


        [Category("Action")]
        [Browsable(true)]
        public event LayoutListEventHandler LayoutListChanged
        {
            add
            {
                Events.AddHandler(LayoutableCollection<T>.LayoutListChangedEventKey, value);
            }
            remove
            {
                Events.RemoveHandler(LayoutableCollection<T>.LayoutListChangedEventKey, value);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected virtual void OnLayoutListChanged(LayoutListEventArgs e)
        {
            // The lookup yields the combined delegate for the key, or null when nobody has
            // subscribed, in which case nothing is raised.
            LayoutListEventHandler eh = (LayoutListEventHandler)Events[LayoutableCollection<T>.LayoutListChangedEventKey];
            if (eh != null)
            {
                eh(this, e);
            }
        }

        static LayoutableCollection()
        {
            LayoutableCollection<T>.PropertyChangedEventKey = new object();
            LayoutableCollection<T>.LayoutListChangedEventKey = new object();
        }
        public LayoutableCollection()
        {
            items = new List<T>();
        }
        #region IList Members
        public int IndexOf(T item)
        {
            return items.IndexOf(item);
        }

        /// <summary>
        /// The item is inserted before the event fires, so a handler reading this[index] already
        /// sees it; context holds the index, then the item.
        /// </summary>
        public void Insert(int index, T item)
        {
            items.Insert(index, item);
            // do notify
            object[] context = new object[2];
            context[0] = index;
            context[1] = item;
            OnLayoutListChanged(new LayoutListEventArgs(LayoutListChangeType.Insert, context ));                   
        }

        /// <summary>
        /// The context carries only the index, because the item is already gone when handlers run.
        /// </summary>
        public void RemoveAt(int index)
        {
            items.RemoveAt(index);
            // do notify
            object[] context = new object[1];
            context[0] = index;
            OnLayoutListChanged(new LayoutListEventArgs(LayoutListChangeType.RemoveAt, context));        
        }

        public T this[int index]
        {
            get
            {
                return items[index];
            }
            // A replacement is reported as RemoveAt followed by Insert at the same index, and both
            // are raised after the slot already holds the new value; e.g. setting this[2] = x
            // raises RemoveAt {2}, then Insert {2, x}.
            set
            {
                items[index] = value;                
                // do notify
                object[] removeContext = new object[1];
                removeContext[0] = index;
                OnLayoutListChanged(new LayoutListEventArgs(LayoutListChangeType.RemoveAt, removeContext));
                object[] insertContext = new object[2];
                insertContext[0] = index;
                insertContext[1] = value;
                OnLayoutListChanged(new LayoutListEventArgs(LayoutListChangeType.Insert, insertContext));
            }
        }          
        #endregion

        #region ICollection Members

        /// <summary>
        /// The one-element context array is left null, so handlers can rely only on the change
        /// type.
        /// </summary>
        public void Clear()
        {
            items.Clear();
            // do notify
            object[] context = new object[1];            
            OnLayoutListChanged(new LayoutListEventArgs(LayoutListChangeType.Clear, context ));        
        }

        public bool Contains(T item)
        {
            return items.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            items.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get {return items.Count;}
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// The Remove event is raised whatever items.Remove returned, so it fires even when the
        /// item was not in the list; the context holds the item, not its index.
        /// </summary>
        public bool Remove(T item)
        {
            bool result = items.Remove(item);
            // do notify
            object[] context = new object[1];
            context[0] = item;
            OnLayoutListChanged(new LayoutListEventArgs(LayoutListChangeType.Remove, context));
            return result;        
        }

        /// <summary>
        /// Runs when the call goes through an ICollection&lt;T&gt; reference; it behaves exactly
        /// like the public Remove.
        /// </summary>
        bool ICollection<T>.Remove(T item)
        {
            bool ret = items.Remove(item);
            object[] context = new object[1];
            context[0] = item;
            OnLayoutListChanged(new LayoutListEventArgs(LayoutListChangeType.Remove, context));
            return ret;            
        }
        #endregion

        #region IEnumerable<T> Members

        public IEnumerator<T> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }

        #endregion

        #region IList Members

        public void Add(T item)
        {
            items.Add(item);
            // do notify
            object[] context = new object[1];
            context[0] = item;
            OnLayoutListChanged(new LayoutListEventArgs(LayoutListChangeType.Add, context ));        
        }

        /// <summary>
        /// A null collection is ignored and raises no event. Otherwise one AddRange event carrying
        /// the whole sequence fires before any item is added. Each item then goes through Add, so
        /// handlers also get one Add event per item. The sequence is enumerated after the event has
        /// been raised.
        /// </summary>
        public void AddRange(IEnumerable<T> collection)
        {
            if (collection == null)
                return;
            object[] context = new object[1];
            context[0] = collection;            
            OnLayoutListChanged(new LayoutListEventArgs(LayoutListChangeType.AddRange, context));
            
            foreach (T item in collection)
            {
                Add(item);
            }
        }
        #endregion

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { Events.AddHandler(LayoutableCollection<T>.PropertyChangedEventKey, value); }
            remove  {  Events.RemoveHandler(LayoutableCollection<T>.PropertyChangedEventKey, value); }
        }

        /// <summary>
        /// Turns a name into event args; subclasses override this overload to react to particular
        /// property names.
        /// </summary>
        protected virtual void OnNotifyPropertyChanged(string propertyName)
        {
            OnNotifyPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void OnNotifyPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChangedEventHandler eh = (PropertyChangedEventHandler)Events[LayoutableCollection<T>.PropertyChangedEventKey];
            if (eh != null)
            {
                eh(this, e);
            }
        }
    }

    /// <summary>
    /// Groups dockable items that are shown together as one tool window; the group is itself
    /// dockable and draggable, and it sorts by dock position.
    /// </summary>
    public class LayoutList : LayoutableCollection<IDockable>, IDockable, ILayoutController, IDraggable, IComparable, ISupportDockingInternal
    {
        /// <summary>
        /// Width and height of the PreferredDockSize that the constructor sets.
        /// </summary>
        private const int DEFAULT_WIDHT = 100;
        private const int DEFAULT_HEIGHT = 200;
            
        private DockState dockState;
        private DockPosition dockPos;        
        private string text;        
        private Size dockSize;
        private Size floatSize;
        private Rectangle bounds;
        private Orientation orientation;
        private bool visible;
        /// <summary>
        /// Key for ActiveElementChanged in the EventHandlerList inherited from the base class.
        /// </summary>
        private static readonly object ActiveElementChangedEventKey;
    
        [Category("Action")]
        [Browsable(true)]
        public event LayoutListEventHandler ActiveElementChanged
        {
            add
            {
                this.Events.AddHandler(LayoutList.ActiveElementChangedEventKey, value);
            }
            remove
            {
                this.Events.RemoveHandler(LayoutList.ActiveElementChangedEventKey, value);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected virtual void OnActiveElementChanged(LayoutListEventArgs e)
        {
            LayoutListEventHandler eh = (LayoutListEventHandler)Events[LayoutList.ActiveElementChangedEventKey];
            if (eh != null)
            {
                eh(this, e);
            }
        }
    
        private string description;
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        private bool buildList = true;
        internal bool BuildList
        {
            get { return buildList; }
            set { buildList = value; }
        }

        private DockPosition hidePos;
        internal DockPosition HidePosition
        {
            get { return hidePos; }
            set { hidePos = value; }
        }

        static LayoutList()
        {
            LayoutList.ActiveElementChangedEventKey = new object();
        }  

        /// <summary>
        /// Starts with a 100 x 200 dock size and a 150 x 300 float size; bounds stay empty until
        /// they are set.
        /// </summary>
        public LayoutList()
        {
            dockSize = new Size(DEFAULT_WIDHT, DEFAULT_HEIGHT);
            floatSize = new Size(150, 300);
        }

        public LayoutList(string text)
            : this()
        {                        
            this.text = text;
        }        

        private IDockable activeElement = null;
        private IDockManager manager = null;
        private ILayoutPresenter layoutPresenter = null;
    
        /// <summary>
        /// The base runs first, so PropertyChanged subscribers hear every change. Only
        /// "ActiveElement" also raises ActiveElementChanged, with the new active element, possibly
        /// null, as context[0].
        /// </summary>
        protected override void OnNotifyPropertyChanged(string propertyName)
        {
            base.OnNotifyPropertyChanged(propertyName);
            object[] context;
            switch (propertyName)
            {
                case "ActiveElement":
                    context = new object[1];
                    context[0] = ActiveElement;
                    OnActiveElementChanged(new LayoutListEventArgs(LayoutListChangeType.ActiveElement, context));
                    break;
             }

        }

        public bool Visible
        {
            get
            {
                return visible;
            }
            set
            {
                if (visible != value)
                {
                    visible = value;
                    OnNotifyPropertyChanged("Visible");
                }
            }
        }

        /// <summary>
        /// Assigning the same reference again raises nothing; any real change goes through
        /// OnNotifyPropertyChanged and so also raises ActiveElementChanged.
        /// </summary>
        public IDockable ActiveElement
        {
            get
            {
                return activeElement;
            }
            set
            {
                if (activeElement != value)
                {
                    activeElement = value;
                    OnNotifyPropertyChanged("ActiveElement");
                }
            }
        }

        public ILayoutPresenter LayoutPresenter
        {
            get 
            { return layoutPresenter; }
            set
            {
                if (layoutPresenter != value)
                {
                    layoutPresenter = value;
                    OnNotifyPropertyChanged("LayoutPresenter");
                }
            }
        }

        /// <summary>
        /// Changing Bounds also sets PreferredDockSize to the new size. That setter writes
        /// bounds.Size through the field rather than through this property, so there is no loop.
        /// E.g. bounds (0, 0, 300, 400) give a dock size of 300 x 400 and raise "DockSize" and then
        /// "Bounds".
        /// </summary>
        public Rectangle Bounds
        {
            get { return bounds; }
            set 
            {
                if (bounds != value)
                {
                    bounds = value;
                    PreferredDockSize = bounds.Size;
                    OnNotifyPropertyChanged("Bounds");
                }
            }
        }

        public Orientation Orientation
        {
            get { return orientation; }
            set
            {
                if (orientation != value)
                {
                    orientation = value;
                    OnNotifyPropertyChanged("Orientation");
                }
            }
        }

        public DockState DockState
        {
            get
            {
                return dockState;
            }
            set
            {
                if (dockState != value)
                {
                    dockState = value;
                    OnNotifyPropertyChanged("DockState");
                }
            }
        }

        /// <summary>
        /// Reports ToolWindow whatever the list contains.
        /// </summary>
        public DockType DockType
        {
            get
            {
                return DockType.ToolWindow;
            }
        }


        public DockPosition DockPosition
        {
            get
            {
                return dockPos;
            }
            set
            {
                if (dockPos != value)
                {
                    dockPos = value;
                    OnNotifyPropertyChanged("DockPosition");
                }
            }
        }

        /// <summary>
        /// Reads from the active element if one is set, else from the first item, and falls back to
        /// the stored text only when the list is empty. The setter writes to the same target, so
        /// text set on a non-empty list never reaches the field.
        /// </summary>
        public String Text
        {
            get
            {
                if (activeElement == null)
                {
                    if (Count > 0)
                    {
                        return this[0].Text;
                    }
                }
                else
                {
                    return activeElement.Text;
                }
                return text;
            }
            set
            {
                if (activeElement == null)
                {
                    if (Count > 0)
                    {
                        this[0].Text = value;
                        return;
                    }
                }
                else
                {
                    activeElement.Text = value;
                    return;
                }
                text = value;
            }
        }

        /// <summary>
        /// Keeps bounds in step: a new dock size replaces bounds.Size and keeps the location. The
        /// event is raised under the name "DockSize", not under the property name.
        /// </summary>
        public Size PreferredDockSize
        {
            get
            {
                return dockSize;
            }
            set
            {
                if (dockSize != value)
                {
                    dockSize = value;                    
                    bounds.Size = dockSize;
                    OnNotifyPropertyChanged("DockSize");
                }
            }
        }

        public Size PreferredFloatSize
        {
            get
            {
                return floatSize;
            }
            set
            {
                if (floatSize != value)
                {
                    floatSize = value;
                    OnNotifyPropertyChanged("FloatSize");
                }
            }
        }
        #region IDockable Members

      
        public IDockManager DockManager
        {
            get
            {
                return manager;
            }
            set
            {
                if (manager != value)
                {
                    manager = value;
                    OnNotifyPropertyChanged("DockManager");
                }
            }
        }

        private IDockingSite site = null;

        public IDockingSite DockingSite
        {
            get { return site; }
        }
	

        /// <summary>
        /// Explicit interface version of Text with the same order of lookup: active element, then
        /// first item, then the stored field.
        /// </summary>
        String IDockable.Text
        {
            get
            {
                if (activeElement == null)
                {
                    if (Count > 0)
                    {
                        return this[0].Text;
                    }
                }
                else
                {
                    return activeElement.Text;
                }
                return text;
            }
            set
            {
                if (activeElement == null)
                {
                    if (Count > 0)
                    {
                        this[0].Text = value;
                        return;
                    }
                }
                else
                {
                    activeElement.Text = value;
                    return;
                }
                text = value;
            }
        }

        /// <summary>
        /// Always Guid.Empty, and any value assigned to it is discarded.
        /// </summary>
        public Guid ID
        {
            get
            {
                return Guid.Empty;
            }
            set
            {
            }
        }

        /// <summary>
        /// Adds 1 for each item that is not docked and 2 for each docked one, since factor stays 1;
        /// e.g. items that are Docked, Floating and Docked give 2 + 1 + 2 = 5. Lists with the same
        /// counts of docked and other items hash alike, and the value changes as items change
        /// state.
        /// </summary>
        public override int GetHashCode()
        {
            int factor = 1;
            int acc = 0;
            for (int i = 0; i < Count; i++)
            {
                if (this[i].DockState == DockState.Docked)
                    acc = acc + factor + 1;
                else
                    acc = acc + factor;
            }
            return acc;
        }

        /// <summary>
        /// Prefers the active element and otherwise activates the first item; with no active
        /// element and no items it does nothing.
        /// </summary>
        public void Activate()
        {
            if (ActiveElement != null)
            {
                ActiveElement.Activate();
            }
            else if (Count > 0)
            {
                this[0].Activate();
            }
        }
        #endregion
        
        private Image image;
        public Image Image
        {
            get
            {
                return this.image;
            }
            set
            {
                this.image = value;
            }
        }

        #region IComparable Members

        /// <summary>
        /// Orders lists by the numeric value of DockPosition. Different lists with equal positions
        /// compare as 0. Any object that is not a LayoutList, null included, gets 1, so this list
        /// sorts after it.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (this == obj)
                return 0;
            LayoutList list = obj as LayoutList;
            if (list != null)
            {
                if (this.DockPosition == list.DockPosition)
                    return 0;
                if (this.DockPosition > list.DockPosition)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }
            else
                return 1;
        }



        #endregion

        #region IDraggable Members
        public IDragManager DragManager
        {
            get { return null; }
            set {  }
        }
        
        public void OnDragBegan()
        {
        }

        public void OnDragEnded()
        {
        }

        /// <summary>
        /// Requires LayoutPresenter to be set and its LayoutPresenterSite to be a Control; the
        /// presenter's client bounds are converted to screen coordinates.
        /// </summary>
        public Rectangle DragableFrame
        {
            get { return (LayoutPresenter.LayoutPresenterSite as Control).RectangleToScreen(
                LayoutPresenter.PresenterClientBounds); }
        }
        #endregion


        #region ISupportDockingInternal Members

        /// <summary>
        /// Stores the manager and passes it to each item. The foreach casts every item to
        /// ISupportDockingInternal, so an item without that interface throws InvalidCastException.
        /// Unlike the DockManager setter, this raises no PropertyChanged, and an unchanged manager
        /// skips the walk over the items.
        /// </summary>
        public void SetDockManager(IDockManager manager)
        {
            if (this.manager != manager)
            {
                this.manager = manager;
                foreach (ISupportDockingInternal supportInternalInterface in this)
                {
                    supportInternalInterface.SetDockManager(manager);
                }
            }
        }

        /// <summary>
        /// This is the only way to set the site, since DockingSite has no setter; it is passed to
        /// every item under the same cast and the same skip-if-unchanged rule as SetDockManager.
        /// </summary>
        public void SetDockingSite(IDockingSite site)
        {
            if (this.site != site)
            {
                this.site = site;
                foreach (ISupportDockingInternal supportInternalInterface in this)
                {
                    supportInternalInterface.SetDockingSite(site);
                }
            }                   
        }

        /// <summary>
        /// Unlike the DockState setter, this writes the field without any PropertyChanged
        /// notification.
        /// </summary>
        public void SetState(DockState state)
        {
            dockState = state;
        }

        public void SetGuid(string guid)
        {            
        }

        #endregion


        #region ILayoutPresenter Members

        public ILayoutPresenter DefaultPresenter
        {
            get
            {
                return LayoutPresenter;
            }
        }

        #endregion

        /// <summary>
        /// Backing delegate for Activated; the add and remove accessors are Synchronized, so each
        /// one locks on this instance.
        /// </summary>
        private EventHandler activatedHandler;

        public event EventHandler Activated
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.activatedHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.activatedHandler -= value;
            }
        }

        #region ISupportDockingInternal Members


        /// <summary>
        /// Invokes the Activated handlers with the caller's sender rather than this list.
        /// </summary>
        public void RaiseActivated(object sender, EventArgs e)
        {
            if (this.activatedHandler != null)
                this.activatedHandler(sender, e);
        }

        public void RaiseDeactivated(object sender, EventArgs e)
        {            
        }

        public bool RaiseClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            return false;
        }

        public void RaiseClosed(object sender, EventArgs e)
        {
            
        }

        #endregion
    }
}
