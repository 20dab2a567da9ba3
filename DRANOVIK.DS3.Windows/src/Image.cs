/*
 * A picture box whose image and properties come from an XML node. The image named by the "image"
 * attribute is loaded and the control sizes itself to it. The "properties" child is applied last,
 * so it can override that size mode.
 */
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Views;
using DRANOVIK.DS3.Utilities.Resources;
using DRANOVIK.DS3.Utilities.Xml;
using System.Xml;

namespace DRANOVIK.DS3.Windows
{
	public class Image : System.Windows.Forms.PictureBox, IXmlDeserializable
	{
		public Image()
		{
			SetStyle(System.Windows.Forms.ControlStyles.UserPaint |
					 System.Windows.Forms.ControlStyles.AllPaintingInWmPaint |
					 System.Windows.Forms.ControlStyles.DoubleBuffer, true);
			UpdateStyles();
		}

		#region IDeserializable Members

		public virtual bool Deserialize(XmlNode node)
		{
			if (node != null)
			{
				SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;

				string iamge = XmlAttributeHelper.GetString(node, "image");
				this.Image = ResourceHelper.LoadImageFile(iamge);

				XmlAttributeHelper.AssignProperties(this, node.SelectSingleNode("properties"));

				return true;
			}

			return false;
		}

		#endregion
	}
}
