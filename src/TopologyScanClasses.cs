using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.Xml;
using Fdt.Dtm;
using PWBaseAddin.TopologyScan.Classes.Issues;
using PWID.Interfaces;

namespace PWBaseAddin.TopologyScan.Classes
{
    public enum enumSemanticId { NONE, MANUFACTURER, DEVICETYPE, REVISION }

    /// <summary>
    /// Result of clsSemanticId.Compare; the values are the indices of the compare images.
    /// </summary>
    public enum enumSemanticCompare { INFO, NOMATCH, MATCH, NOTAPPLICABLE, NOTAVAILABLE }

    public enum enumSupportLevel { GENERIC, SPECIFIC, OTHER }

    public class clsProtocol
    {
        public clsProtocol(string id)
        {
            Id = id;
        }

        public string Id { get; }
    }

    public class clsTopologyScanEngine
    {
        public clsTopologyScanEngine(IPACTwareDescriptor addin)
        {
            Addin = addin;
        }

        public IPACTwareDescriptor Addin { get; }
    }

    /// <summary>
    /// A node of the scanned topology
    /// </summary>
    public class clsTopologyNode
    {
        public clsTopologyNode(clsTopologyNode parent, IPACTwareProjectNode projectNode = null)
        {
            Parent = parent;
            ProjectNode = projectNode;
        }

        public clsTopologyNode Parent { get; }
        public IPACTwareProjectNode ProjectNode { get; }
        public List<clsIssueBase> IssueList { get; } = new List<clsIssueBase>();
        /// <summary>The driver given to the node, null while it has none.</summary>
        public IPACTwareCatalogueNode Device { get; private set; }
        public clsSemanticIdList SemanticIdList { get; private set; }

        public void SetNewDevice(IPACTwareCatalogueNode device, clsSemanticIdList semanticIdList)
        {
            Device = device;
            SemanticIdList = semanticIdList;
        }
    }

    /// <summary>
    /// A value of a device: scanned, or read from a driver's identification
    /// </summary>
    public class clsSemanticId
    {
        public string Name { get; set; }
        /// <summary>NONE for entries that only inform.</summary>
        public enumSemanticId SemanticId { get; set; }
        public string SemanticName { get; set; }
        public bool IdValuesFlag { get; set; }
        public bool NotAppliccable { get; set; }
        public string DisplayValue { get; set; }

        public enumSemanticCompare Compare(clsSemanticId other)
        {
            if (NotAppliccable || (other != null && other.NotAppliccable))
                return enumSemanticCompare.NOTAPPLICABLE;
            if (SemanticId == enumSemanticId.NONE)
                return enumSemanticCompare.INFO;
            if (other == null)
                return enumSemanticCompare.NOTAVAILABLE;
            return string.Equals(DisplayValue, other.DisplayValue, StringComparison.OrdinalIgnoreCase) ? enumSemanticCompare.MATCH : enumSemanticCompare.NOMATCH;
        }
    }

    public class clsSemanticIdList
    {
        public List<clsSemanticId> List { get; } = new List<clsSemanticId>();

        /// <summary>
        /// The entry with the same semantic id (for NONE: the same semantic name), else null.
        /// </summary>
        public clsSemanticId GetItem(clsSemanticId value)
        {
            return List.Find(item => item.SemanticId == value.SemanticId && (value.SemanticId != enumSemanticId.NONE || item.SemanticName == value.SemanticName));
        }
    }

    /// <summary>
    /// A candidate driver for a scanned device, with its match value
    /// </summary>
    public class clsCatalogueMatch
    {
        public clsCatalogueMatch(IPACTwareCatalogueNode node, clsProtocol protocol, XmlElement devid, DeviceIdentInfo identInfo, enumSupportLevel supportLevel)
        {
            CatalogueNode = node;
            SupportLevel = supportLevel;
            // the values come from the DevId DeviceIdentification element, else from the FDT 2 identification
            if (devid != null)
            {
                foreach (XmlElement value in devid.GetElementsByTagName("IdValue", devid.NamespaceURI))
                    AddValue(value.GetAttribute("semanticId"), value.GetAttribute("value"));
            }
            else if (identInfo != null)
            {
                foreach (KeyValuePair<string, string> value in identInfo.IdValues)
                    AddValue(value.Key, value.Value);
            }
        }

        public IPACTwareCatalogueNode CatalogueNode { get; }
        public enumSupportLevel SupportLevel { get; }
        public string SupportLevelString { get { return SupportLevel.ToString(); } }
        public clsSemanticIdList SemanticIdList { get; } = new clsSemanticIdList();
        public int MatchValue { get; private set; }
        public string MatchCalcStr { get; private set; } = "";

        private void AddValue(string semanticName, string value)
        {
            enumSemanticId id;
            if (!Enum.TryParse(semanticName, out id))
                id = enumSemanticId.NONE;
            SemanticIdList.List.Add(new clsSemanticId { Name = semanticName, SemanticName = semanticName, SemanticId = id, IdValuesFlag = true, DisplayValue = value });
        }

        /// <summary>
        /// Scores the driver against the scanned values: over the applicable scanned entries with
        /// a semantic id, 100 × matched / compared; 0 when one does not match or none is compared.
        /// </summary>
        internal void CalculateMatch(clsSemanticIdList scanned)
        {
            int compared = 0;
            int matched = 0;
            bool mismatch = false;
            StringBuilder calc = new StringBuilder();
            foreach (clsSemanticId value in scanned.List)
            {
                if (value.SemanticId == enumSemanticId.NONE || value.NotAppliccable)
                    continue;
                enumSemanticCompare result = value.Compare(SemanticIdList.GetItem(value));
                calc.AppendLine(value.SemanticName + ": " + result);
                if (result == enumSemanticCompare.NOTAPPLICABLE)
                    continue;
                compared++;
                if (result == enumSemanticCompare.MATCH)
                    matched++;
                else if (result == enumSemanticCompare.NOMATCH)
                    mismatch = true;
            }
            MatchValue = mismatch || compared == 0 ? 0 : 100 * matched / compared;
            MatchCalcStr = calc + "Matched " + matched + " of " + compared + (mismatch ? ", a value differs" : "") + ": " + MatchValue;
        }
    }

    /// <summary>
    /// The candidates of an issue; each is scored against the scanned values when it is added.
    /// </summary>
    public class clsCatalogueMatchList : Collection<clsCatalogueMatch>
    {
        private readonly clsSemanticIdList m_Scanned;

        public clsCatalogueMatchList(clsSemanticIdList scanned)
        {
            m_Scanned = scanned;
        }

        protected override void InsertItem(int index, clsCatalogueMatch item)
        {
            item.CalculateMatch(m_Scanned);
            base.InsertItem(index, item);
        }
    }
}

namespace PWBaseAddin.TopologyScan.Classes.Issues
{
    public class clsIssueBase
    {
        public clsIssueBase(clsTopologyNode node, clsTopologyScanEngine scanEngine)
        {
            Node = node;
            ScanEngine = scanEngine;
            node.IssueList.Add(this);
        }

        public clsTopologyNode Node { get; }
        public clsTopologyScanEngine ScanEngine { get; }
    }

    /// <summary>
    /// A scanned device whose driver is not known
    /// </summary>
    public class clsIssueDeviceMatch : clsIssueBase
    {
        public clsIssueDeviceMatch(clsTopologyNode node, clsTopologyScanEngine scanEngine, clsProtocol protocol, clsSemanticIdList semanticIdList)
            : base(node, scanEngine)
        {
            Protocol = protocol;
            SemanticIdList = semanticIdList;
            CatalogueMatchList = new clsCatalogueMatchList(semanticIdList);
        }

        public clsProtocol Protocol { get; }
        public clsSemanticIdList SemanticIdList { get; }
        public clsCatalogueMatchList CatalogueMatchList { get; }
    }
}
