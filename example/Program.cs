using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using Fdt.Dtm;
using PWBaseAddin;
using PWBaseAddin.TopologyScan.Classes;
using PWBaseAddin.TopologyScan.Classes.Issues;
using PWID.Interfaces;
using PWID.StandIn;
using PWTopologyScan.Controls.Issues;

namespace Example
{
    /// <summary>
    /// Does the host's part: the stand-in host with its catalogue, the add-in, a scanned device
    /// under a node with a project node, its device-match issue with the candidates, and the
    /// control for it.
    /// </summary>
    public class ExampleSetup
    {
        public ExampleSetup(bool showAllDevices, bool catalogueLoaded = true)
        {
            // With false, no add-in is registered under the catalogue GUID.
            if (catalogueLoaded)
                Host.Addins[Host.CatalogueAddinGuid] = new CatalogueAddin();
            Addin = new clsTopologyScanAddin(Host, Host) { ShowAllDevices = showAllDevices };
            ProjectNode project = new ProjectNode();
            Host.ProjectNodes.Add(project);
            // The scanned device's node has no project node of its own; only its parent holds one.
            Node = new clsTopologyNode(new clsTopologyNode(null, project));

            clsSemanticIdList scanned = new clsSemanticIdList();
            scanned.List.Add(Value("Manufacturer", enumSemanticId.MANUFACTURER, "0x11"));
            scanned.List.Add(Value("Tag", enumSemanticId.NONE, "LT-101"));
            scanned.List.Add(Value("Device type", enumSemanticId.DEVICETYPE, "0x25"));
            // Scoring skips this entry for two reasons: it is marked not applicable, and its id is
            // NONE.
            scanned.List.Add(Value("Long tag", enumSemanticId.NONE, "", true));
            scanned.List.Add(Value("Address", enumSemanticId.NONE, "3"));
            scanned.List.Add(Value("Revision", enumSemanticId.REVISION, "2"));
            // The base constructor adds the issue to Node.IssueList, and the issue's match list
            // keeps `scanned` for scoring.
            Issue = new clsIssueDeviceMatch(Node, new clsTopologyScanEngine(Addin), new clsProtocol("HART"), scanned);

            // This must follow the issue's creation, because Candidate adds to
            // Issue.CatalogueMatchList. Only MANUFACTURER 0x11, DEVICETYPE 0x25 and REVISION 2 are
            // scored. This driver matches two of them, and its missing revision counts as
            // compared, so it scores 100×2/3 = 66.
            Candidate("Level family DTM", enumSupportLevel.GENERIC, "0x11", "0x25", null);
            // Device type 0x31 does not match, so this driver scores 0.
            Candidate("Pressure PT-20 DTM", enumSupportLevel.SPECIFIC, "0x11", "0x31", "2");
            // All three values match, so this driver scores 100.
            Candidate("Level LS-100 DTM", enumSupportLevel.SPECIFIC, "0x11", "0x25", "2");
            // Only the manufacturer matches out of three compared values, so this driver scores
            // 33.
            Candidate("Vendor generic DTM", enumSupportLevel.GENERIC, "0x11", null, null);

            // drivers that are not candidates, for "More ...": FDT 1.2.1, FDT 1.2 and FDT 2 identification
            Host.Catalogue.Add(new CatalogueNode("Level LS-200 DTM", @"<FDT xmlns=""x-schema:DTMIdentSchema.xml""><DeviceIdentification manufacturerId=""0x11"" deviceTypeId=""0x26"" deviceRevision=""1""/></FDT>"));
            Host.Catalogue.Add(new CatalogueNode("Level LS-90 DTM", "", @"<DtmDeviceType manufacturerId=""0x11"" deviceTypeId=""0x24"" deviceRevision=""5""/>"));
            DeviceIdentInfo radar = new DeviceIdentInfo();
            radar.IdValues.Add("MANUFACTURER", "0x22");
            radar.IdValues.Add("DEVICETYPE", "0x07");
            Host.Catalogue.Add(new CatalogueNode("Radar RD-7 DTM", new ReadOnlyCollection<DeviceIdentInfo>(new[] { radar })));

            // The control is created last, once the issue holds all four candidates.
            Control = new ctrlIssueDeviceMatch(Issue, Addin);
        }

        public Host Host { get; } = new Host();
        public clsTopologyScanAddin Addin { get; }
        public clsTopologyNode Node { get; }
        public clsIssueDeviceMatch Issue { get; }
        public ctrlIssueDeviceMatch Control { get; }

        private static clsSemanticId Value(string name, enumSemanticId id, string value, bool notApplicable = false)
        {
            // For example, "Device type" becomes "DEVICETYPE". GetItem matches NONE entries on
            // this name.
            return new clsSemanticId { Name = name, SemanticId = id, SemanticName = name.Replace(" ", "").ToUpper(), DisplayValue = value, NotAppliccable = notApplicable };
        }

        /// <summary>
        /// A driver of the catalogue, answering an FDT 2 identification, that the scan found as a candidate.
        /// </summary>
        private void Candidate(string name, enumSupportLevel level, string manufacturer, string deviceType, string revision)
        {
            DeviceIdentInfo info = new DeviceIdentInfo();
            info.IdValues.Add("MANUFACTURER", manufacturer);
            // Leaving out a key makes that value NOTAVAILABLE when scored. It is still counted as
            // compared but never as matched.
            if (deviceType != null)
                info.IdValues.Add("DEVICETYPE", deviceType);
            if (revision != null)
                info.IdValues.Add("REVISION", revision);
            CatalogueNode node = new CatalogueNode(name, new ReadOnlyCollection<DeviceIdentInfo>(new[] { info }));
            Host.Catalogue.Add(node);
            // devid is null, so the match takes its values from info. The list scores the match on
            // Add.
            Issue.CatalogueMatchList.Add(new clsCatalogueMatch(node, Issue.Protocol, null, info, level));
        }
    }

    static class Program
    {
        /// <summary>
        /// Shows the control in a window; "/all" sets the add-in's ShowAllDevices option.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // "/all" may appear anywhere among the arguments.
            ExampleSetup example = new ExampleSetup(Array.IndexOf(args, "/all") >= 0);
            // The form is sized before docking, so the control's designed size sets the window.
            Form form = new Form { Text = "Device match", ClientSize = example.Control.Size };
            example.Control.Dock = DockStyle.Fill;
            form.Controls.Add(example.Control);
            // The control raises this event through IssueUIClosed.
            example.Control.UIClosed += (sender, e) =>
            {
                // Device stays null until SetNewDevice runs, so this prints an empty name.
                Console.WriteLine("Driver of the device: " + example.Node.Device?.Name);
                // A key joins the non-NONE values in enum order. Built from this scan's values, it
                // would read MANUFACTURER=0x11;DEVICETYPE=0x25;REVISION=2.
                foreach (KeyValuePair<string, IPACTwareCatalogueNode> assignment in example.Addin.DeviceAssignmentList.Assignments)
                    Console.WriteLine("Saved assignment: " + assignment.Value.Name + " for " + assignment.Key);
                form.Close();
            };
            Application.Run(form);
        }
    }
}
