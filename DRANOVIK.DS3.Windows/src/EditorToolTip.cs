/*
 * Builds a tooltip whose title shows the protocol command ID, the read sub-command ID and the
 * combined scale factor of an inverter setting. The setting is looked up through the protocol
 * manager held in Context. If no setting is found, an untitled ToolTip is returned, and the caller
 * must attach it to a control.
 */
using System.Windows.Forms;
using DRANOVIK.DS3.Core;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Inverters;

namespace DRANOVIK.DS3.Windows
{
    public static class EditorToolTip
    {
        public static ToolTip Set(IInverter inverter, string id)
        {
            var setting = Context.Get<Core.Protocols.IProtocolManager>().GetSettingImplementation(inverter, id);         
            var toolTip = new ToolTip();

            if (setting != null)
            {
                int commandId = setting.CommandID;
                int subCommandId = setting.ReadSubCommandID;

                float factor = 1;

                foreach (var action in setting.Actions)
                {
                    // Each action is run on the input 1 in the read direction, and the results are
                    // multiplied together. For example, actions returning 0.1 and 2 give a factor
                    // of 0.2, and the title reads "12, 3 - factor: 0.2" for command 12 and
                    // sub-command 3.
                    factor *= System.Convert.ToSingle(action.Perform(1, Core.Protocols.CommandActionDirection.Read));
                }

                toolTip.IsBalloon = false;
                toolTip.ToolTipTitle = string.Format("{0}, {1} - factor: {2}", commandId, subCommandId, factor);
                toolTip.BackColor = System.Drawing.Color.SteelBlue;
                toolTip.ForeColor = System.Drawing.Color.Black;
            }
            return toolTip;
        }
    }
}
