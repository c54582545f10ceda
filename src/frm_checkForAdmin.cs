/*
 * Shows a window whose auto-sized label says whether isAdmin.check() returned true:
 * "Administrator" or "Not administrator".
 */
using System.Windows.Forms;

namespace isAdmin
{
    public class frm_checkForAdmin : Form
    {
        public frm_checkForAdmin()
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Text = isAdmin.check() ? "Administrator" : "Not administrator";
            Controls.Add(label);
        }
    }
}
