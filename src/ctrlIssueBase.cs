using System;
using System.Windows.Forms;
using PWBaseAddin;
using PWBaseAddin.TopologyScan.Classes;
using PWBaseAddin.TopologyScan.Classes.Issues;
using PWUtil5;

namespace PWTopologyScan.Controls.Issues
{
    /// <summary>
    /// Base of the controls that show an issue of a scanned node
    /// </summary>
    public class ctrlIssueBase : UserControl
    {
        public ctrlIssueBase()
        {
        }

        public ctrlIssueBase(clsIssueBase issue, clsPWAddin addin)
        {
            Issue = issue;
            Addin = addin;
        }

        /// <summary>
        /// Raised when the issue UI is done; the container closes it.
        /// </summary>
        public event EventHandler UIClosed;

        public clsIssueBase Issue { get; }
        public clsPWAddin Addin { get; }
        public clsTopologyScanEngine ScanEngine { get { return Issue.ScanEngine; } }
        public clsLanguage Language { get { return Addin.Language; } }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (Addin != null)
            {
                Translate(Controls);
                OnUpdateLanguage();
            }
        }

        /// <summary>
        /// Gives the child controls the loaded language's texts, keyed by their names, except
        /// those tagged "NOLANG".
        /// </summary>
        private void Translate(Control.ControlCollection controls)
        {
            foreach (Control control in controls)
            {
                if (control.Tag as string != "NOLANG")
                    control.Text = Language.GetString(control.Name, control.Text);
                Translate(control.Controls);
            }
        }

        protected virtual void OnUpdateLanguage()
        {
        }

        protected void IssueUIClosed()
        {
            UIClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
