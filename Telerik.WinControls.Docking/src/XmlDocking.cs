/*
 * Shapes a docking layout for XmlSerializer. XmlDockingManager is the DockingTree root and holds
 * one XmlDockSite for each docking site of a DockingManager. Saving runs through the constructors,
 * which capture each site's saved state tree as an XmlDockNode, together with the site's type and
 * assembly names and, for floating sites, their location and visibility. Loading calls Deserialize
 * on the root, which recreates each site by reflection, attaches the manager and loads the rebuilt
 * state tree.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel.Design;
using Telerik.WinControls.Docking;

namespace Telerik.WinControls.Docking
{
    public class XmlDockSite
    {
        [XmlElement("Sites")]
        public XmlDockNode RootNode;
        [XmlAttribute("Type")]
        public string Type;
        [XmlAttribute("Assembly")]
        public string Assembly;

        [XmlAttribute("FloatingLocation")]
        public string FloatingLocation;

        [XmlAttribute("Visible")]
        public string Visible;

        public XmlDockSite()
        { }

        /// <summary>
        /// State is stored only when SaveState returns a BinaryNode&lt;LayoutList&gt;. A floating
        /// location is written as "X;Y", such as "120;80", and visibility is written as True or
        /// False.
        /// </summary>
        public XmlDockSite( DockingManager manager, IDockingSite site )
        {
            BinaryNode<LayoutList> node = site.SaveState() as BinaryNode<LayoutList>;
            if( node != null )
                this.RootNode = new XmlDockNode( node );

            this.Type = site.GetType().FullName;
            this.Assembly = site.GetType().Assembly.FullName;

            FloatContainer fc = site.HostForm as FloatContainer;
            
            if( fc != null )
            {
                this.FloatingLocation = "" + fc.Location.X + ";" + fc.Location.Y;
                this.Visible = fc.Visible.ToString();
            }
        }

        public IDockingSite Deserialize( DockingManager manager, IDesignerHost host )
        {
            // Type.GetType is tried first with the stored full name; if it finds nothing, the
            // saved assembly is loaded by name and searched. Either way, a type that is abstract
            // or not an IDockingSite yields null instead of an instance.
            System.Type siteType = System.Type.GetType( this.Type );
            IDockingSite site = null;

            if( siteType != null )
            {
                if( !IsDockingSiteType( siteType ) )
                {
                    return null;
                }

                site = (IDockingSite)Activator.CreateInstance( siteType );
            }
            else
            {
                System.Reflection.Assembly thisAssembly = null;
                try
                {
                    thisAssembly = System.Reflection.Assembly.Load( this.Assembly );
                }
                catch( System.IO.IOException )
                {
                }
                catch( BadImageFormatException )
                {
                }
                if( thisAssembly == null )
                {
                    return null;
                }

                System.Type assemblyType = thisAssembly.GetType( this.Type );
                if( !IsDockingSiteType( assemblyType ) )
                {
                    return null;
                }

                site = (IDockingSite)Activator.CreateInstance( assemblyType );
            }

            if( site == null )
            {
                return null;
            }

            // The manager is assigned before LoadState, so the site already has it while the state
            // tree is loaded.
            site.DockingManager = manager;
            if( this.RootNode != null )
                site.LoadState( this.RootNode.Deserialize( manager, host ) );

            // The two parts of "X;Y" are parsed back into a Point, and visibility is added to the
            // site's Hashtable under "Visible" as a bool.
            if( this.FloatingLocation != null && site is DockSite )
            {
                ( (DockSite)site ).Location = new Point( int.Parse( this.FloatingLocation.Split( ';' )[ 0 ] ), 
                    int.Parse( this.FloatingLocation.Split( ';' )[ 1 ] ) );
            }

            if( this.Visible != null && site is DockSite )
            {
                ( (DockSite)site ).Hashtable.Add( "Visible", bool.Parse( this.Visible ) );
            }

            return site;
        }

        private static bool IsDockingSiteType( System.Type type )
        {
            return type != null && !type.IsAbstract && typeof( IDockingSite ).IsAssignableFrom( type );
        }
    }

    [XmlRoot( "DockingTree" )]
    public class XmlDockingManager
    {
        [XmlElement("Sites")]
        public List<XmlDockSite> Sites = new List<XmlDockSite>();

        public XmlDockingManager()
        {}

        /// <summary>
        /// Entries follow the order of manager.DockingSites.
        /// </summary>
        public XmlDockingManager( DockingManager manager )
        {
            for( int i = 0; i < manager.DockingSites.Count; i++ )
            {
                Sites.Add( new XmlDockSite( manager, manager.DockingSites[ i ] ) );
            }
        }

        /// <summary>
        /// Returns one entry per saved site in the same order; a site that could not be recreated
        /// appears in the list as null.
        /// </summary>
        public List<IDockingSite> Deserialize( DockingManager manager, IDesignerHost host )
        {
            List<IDockingSite> list = new List<IDockingSite>();
            for( int i = 0; i < this.Sites.Count; i++ )
            {
                list.Add( this.Sites[ i ].Deserialize( manager, host ) ); 
            }
            return list;
        }
    }

}
