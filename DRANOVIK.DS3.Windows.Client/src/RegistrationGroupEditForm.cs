using System;
using System.Windows.Forms;
using DRANOVIK.DS3.Core.Inverters;

namespace DRANOVIK.DS3.Windows.Client
{
    /// <summary>
    /// Edits the title of an inverter group. The group keeps its old title unless the dialog is
    /// closed with OK.
    /// </summary>
    public partial class RegistrationGroupEditForm : Form
    {
        public RegistrationGroupEditForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the group's title for editing; on OK the trimmed title is written back to the group.
        /// </summary>
        /// <param name="group">The group to edit; a new group has no title yet.</param>
        /// <returns>OK when the title was taken over, otherwise Cancel.</returns>
        public DialogResult ShowDialog(InverterGroupRegistration group)
        {
            this.TB_Title.Text = group.Title ?? string.Empty;
            this.Text = string.IsNullOrEmpty(group.Title) ? "New group" : "Edit group";
            this.TB_Title.SelectAll();
            UpdateButtons();

            DialogResult result = ShowDialog();
            if (result == DialogResult.OK)
            {
                group.Title = this.TB_Title.Text.Trim();
            }
            return result;
        }

        /// <summary>
        /// A group needs a title: OK stays disabled while the title is empty.
        /// </summary>
        private void UpdateButtons()
        {
            this.B_OK.Enabled = this.TB_Title.Text.Trim().Length > 0;
        }

        private void TB_Title_TextChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }
    }
}
