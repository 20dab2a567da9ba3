/*
 * Keeps five image guides (left, right, top, bottom, center) as child elements and raises
 * ThemeChanged when the image of the currently chosen guide changes. Each guide getter calls
 * EnsureChildElements before returning its field. CreateChildElements builds the guides and
 * subscribes one shared property-changed handler to all of them. SetActiveGuide picks which guide
 * that handler reacts to, by mapping a DockPosition to one of the fields.
 */
using System;
using Telerik.WinControls.Primitives;

namespace Telerik.WinControls.Docking.Assistance
{
    public class RadDockingGuidesElement : RadElement
    {
        #region Fields

        ImagePrimitive leftGuide;
        ImagePrimitive rightGuide;
        ImagePrimitive topGuide;
        ImagePrimitive bottomGuide;
        ImagePrimitive centerGuide;
        /// <summary>
        /// The guide chosen by the last SetActiveGuide call, or null. Only an image change on this
        /// exact instance raises ThemeChanged.
        /// </summary>
        ImagePrimitive activeGuide;

        /// <summary>
        /// A public delegate field rather than an event. It is invoked with this element as sender
        /// and EventArgs.Empty.
        /// </summary>
        public EventHandler ThemeChanged;

        #endregion

        #region Properties

        public ImagePrimitive LeftGuide
        {
            // EnsureChildElements runs first so that the field is filled before it is returned.
            // The other four getters follow the same pattern.
            get 
            {
                this.EnsureChildElements();
                return leftGuide; 
            }
        }
        
        public ImagePrimitive RightGuide
        {
            get
            {
                this.EnsureChildElements();
                return rightGuide;
            }
        }
        
        public ImagePrimitive TopGuide
        {
            get
            {
                this.EnsureChildElements();
                return topGuide;
            }
        }
        
        public ImagePrimitive BottomGuide
        {
            get
            {
                this.EnsureChildElements();
                return bottomGuide;
            }
        }
        
        public ImagePrimitive CenterGuide
        {
            get
            {
                this.EnsureChildElements();
                return centerGuide;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The choice is made by object reference among the existing fields. Fill selects the
        /// center guide, and any value outside the five handled cases sets activeGuide to null, so
        /// no image change will raise ThemeChanged.
        /// </summary>
        public void SetActiveGuide(DockPosition position)
        {
            switch (position)
            { 
                case DockPosition.Left:
                    activeGuide = leftGuide;
                    break;
                case DockPosition.Right:
                    activeGuide = rightGuide;
                    break;
                case DockPosition.Top:
                    activeGuide = topGuide;
                    break;
                case DockPosition.Bottom:
                    activeGuide = bottomGuide;
                    break;
                case DockPosition.Fill:
                    activeGuide = centerGuide;
                    break;
                default:
                    activeGuide = null;
                    break;
            }
        }

        /// <summary>
        /// All five guides share one handler, which tells them apart by comparing the sender with
        /// activeGuide. They are added as children in left, right, top, bottom, center order.
        /// </summary>
        protected override void CreateChildElements()
        {
            leftGuide = new ImagePrimitive();
            leftGuide.Name = "LeftGuide";
            leftGuide.RadPropertyChanged += new RadPropertyChangedEventHandler(guide_RadPropertyChanged);
            rightGuide = new ImagePrimitive();
            rightGuide.Name = "RightGuide";
            rightGuide.RadPropertyChanged += new RadPropertyChangedEventHandler(guide_RadPropertyChanged);
            topGuide = new ImagePrimitive();
            topGuide.Name = "TopGuide";
            topGuide.RadPropertyChanged += new RadPropertyChangedEventHandler(guide_RadPropertyChanged);
            bottomGuide = new ImagePrimitive();
            bottomGuide.Name = "BottomGuide";
            bottomGuide.RadPropertyChanged += new RadPropertyChangedEventHandler(guide_RadPropertyChanged);
            centerGuide = new ImagePrimitive();
            centerGuide.Name = "CenterGuide";
            centerGuide.RadPropertyChanged += new RadPropertyChangedEventHandler(guide_RadPropertyChanged);

            this.Children.Add(leftGuide);
            this.Children.Add(rightGuide);
            this.Children.Add(topGuide);
            this.Children.Add(bottomGuide);
            this.Children.Add(centerGuide);

        }

        /// <summary>
        /// Reacts only when ImageProperty changes on the active guide. Image changes on the other
        /// four guides and changes to other properties are ignored.
        /// </summary>
        void guide_RadPropertyChanged(object sender, RadPropertyChangedEventArgs e)
        {
            if (e.Property == ImagePrimitive.ImageProperty)
            {
                if (sender == activeGuide)
                {
                    if (ThemeChanged != null)
                    {
                        ThemeChanged.Invoke(this, EventArgs.Empty);
                    }
                }
            }
        }

        #endregion
    }
}
