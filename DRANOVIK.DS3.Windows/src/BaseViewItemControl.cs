/*
 * Hosts a view item's display control, which is created by reflection from the item's control type
 * and filled from the item's XML. Initialize stores the inverter, type, view control and item,
 * clears the container given by GetContainer, and adds the new control there. Subclasses supply
 * that container and extend InitializeInternal.
 */
using DRANOVIK.DS3.Core.Security;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Views;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Utilities.Xml;
using System;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using DRANOVIK.DS3.Utilities;
using DRANOVIK.DS3.Core;

namespace DRANOVIK.DS3.Windows
{
    public class BaseViewItemControl : UserControl, IViewItemControl, IXmlDeserializable
    {
        #region implementation
        /// <summary>
        /// Clears the container without disposing the removed children. The new instance is filled
        /// from XML before it is added, and InitializeInternal runs only when the instance is a
        /// Control.
        /// </summary>
        public virtual void Initialize(IInverter inverter, IInverterType type, IViewTabControl viewControl, ViewItem item)
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            this.UpdateStyles();

            Inverter = inverter;
            ViewControl = viewControl;
            Item = item;
            Type = type;

            var container = GetContainer();
            container.Controls.Clear();

            var instance = Activator.CreateInstance(Item.ControlType);
            var desializable = instance as IXmlDeserializable;
            if (desializable != null)
            {
                desializable.Deserialize(Item.Xml);
            }

            var display = instance as Control;
            if (display != null)
            {
                container.Controls.Add(display);
                InitializeInternal();
            }
        }

        protected virtual void InitializeInternal()
        {

        }
        #endregion


        #region properties
        public IInverter Inverter
        {
            get;
            protected set;
        }

        public IInverterType Type
        {
            get;
            protected set;
        }

        public IViewTabControl ViewControl
        {
            get;
            set;
        }

        public ViewItem Item 
        {
            get;
            protected set;        
        }
        #endregion

        /// <summary>
        /// Subclasses must override this to return the hosting control, because Initialize uses the
        /// result without a null check.
        /// </summary>
        protected virtual Control GetContainer()
        {
            return null;
        }

        #region IXmlSerializable
        /// <summary>
        /// Reads only the profile attribute into Item.Profile, so Item must already be set. For a
        /// null node it returns false and leaves the profile unchanged.
        /// </summary>
        public virtual bool Deserialize(XmlNode node)
        {
            if (node != null)
            {
                Item.Profile = XmlAttributeHelper.GetString(node, "profile");
                return true;
            }
            return false;
        }
        #endregion
    }
}
