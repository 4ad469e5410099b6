// Stand-in for the host (the FDT frame application that loads the add-in), which is not rebuilt:
// loaded add-ins, the project nodes, a catalogue of driver nodes with a modal catalogue window,
// the registry path and the folder of the XSL files, so that the add-in's code can run.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using PWID.Enumerations;
using PWID.Interfaces;

namespace PWID.StandIn
{
    public class Host : IHost, IHostUIKernel, IHostKernel, IHostSystemInformation
    {
        public const string CatalogueAddinGuid = "{4B288AF5-5C9F-4092-A5B5-69E46B101BB5}";

        /// <summary>The loaded add-ins by GUID.</summary>
        public Dictionary<string, IPACTwareDescriptor> Addins { get; } = new Dictionary<string, IPACTwareDescriptor>();
        public List<IPACTwareProjectNode> ProjectNodes { get; } = new List<IPACTwareProjectNode>();
        public List<CatalogueNode> Catalogue { get; } = new List<CatalogueNode>();
        public IPACTwareProjectNode SelectedProjectNode { get; private set; }
        public IPACTwareCatalogueNode SelectedCatalogueNode { get; private set; }
        public string LocalMachineRegistryPath { get; set; } = @"SOFTWARE\StandInHost\";
        public string XslPath { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Xsl");
        public IHostKernel PACTwareKernel { get { return this; } }
        public IHostSystemInformation SystemInformation { get { return this; } }

        public IPACTwareDescriptor GetAddin(string guid)
        {
            IPACTwareDescriptor addin;
            return Addins.TryGetValue(guid, out addin) ? addin : null;
        }

        /// <summary>Selects a node of the project; the result is true when the project holds it.</summary>
        public IAsyncResult BeginSetSelectedProjectNode(string id, IPACTwareProjectNode node, AsyncCallback callback, object state)
        {
            bool found = ProjectNodes.Contains(node);
            if (found)
                SelectedProjectNode = node;
            return Complete(found, callback, state);
        }

        public bool EndSetSelectedProjectNode(IAsyncResult result) { return ((Task<bool>)result).Result; }

        /// <summary>Shows the add-in's window; for the catalogue add-in the modal catalogue window,
        /// whose OK sets SelectedCatalogueNode to the chosen driver and Cancel to null.</summary>
        public IAsyncResult BeginShowUserInterface(IPACTwareDescriptor addin, PACTwareEnumUserinterfaceType type, string command, object parameter, AsyncCallback callback, object state)
        {
            if (addin is CatalogueAddin)
            {
                using (CatalogueWindow window = new CatalogueWindow(Catalogue))
                    SelectedCatalogueNode = window.ShowDialog() == DialogResult.OK ? window.Selected : null;
            }
            return Complete<object>(null, callback, state);
        }

        public void EndShowUserInterface(IAsyncResult result) { ((Task)result).Wait(); }

        /// <summary>A finished call whose callback runs on a worker thread.</summary>
        internal static IAsyncResult Complete<T>(T result, AsyncCallback callback, object state)
        {
            TaskCompletionSource<T> source = new TaskCompletionSource<T>(state);
            source.SetResult(result);
            if (callback != null)
                source.Task.ContinueWith(task => callback(task), TaskScheduler.Default);
            return source.Task;
        }
    }

    /// <summary>The host's catalogue add-in.</summary>
    public class CatalogueAddin : IPACTwareDescriptor { }

    public class ProjectNode : IPACTwareProjectNode { }

    /// <summary>A driver of the catalogue; it answers its identification as given: an FDT 1.2.1
    /// string, an empty string (then DeviceTypeId holds its device types) or an FDT 2 collection.</summary>
    public class CatalogueNode : IPACTwareCatalogueNode, IPACTwareCatalogueNodeInfo
    {
        public CatalogueNode(string name, object identification, string deviceTypeId = "")
        {
            Name = name;
            Identification = identification;
            DeviceTypeId = deviceTypeId;
        }

        public string Name { get; }
        public object Identification { get; }
        public string DeviceTypeId { get; }
        /// <summary>A blank placeholder: the drivers' icons are missing art.</summary>
        public Image Icon { get; } = new Bitmap(16, 16);

        public IAsyncResult BeginGetIdentificationInformation(string guid, string protocolId, AsyncCallback callback, object state)
        {
            return Host.Complete(Identification, callback, state);
        }

        public object EndGetIdentificationInformation(IAsyncResult result) { return ((Task<object>)result).Result; }

        public override string ToString() { return Name; }
    }

    public class CatalogueWindow : Form
    {
        private readonly ListBox m_List = new ListBox { Name = "listCatalogue", Dock = DockStyle.Fill };

        public CatalogueWindow(IEnumerable<CatalogueNode> catalogue)
        {
            Text = "Catalogue";
            Button ok = new Button { Name = "btOk", Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Button cancel = new Button { Name = "btCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            foreach (CatalogueNode node in catalogue)
                m_List.Items.Add(node);
            Controls.AddRange(new Control[] { m_List, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public CatalogueNode Selected { get { return m_List.SelectedItem as CatalogueNode; } }
    }
}
