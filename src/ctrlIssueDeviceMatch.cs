/*
 * Shows a device-match issue as two linked grids: the upper one lists the issue's catalogue
 * matches, and the lower one lists the semantic identification values scanned from the device.
 * Each grid row keeps its source object in UserData, a clsCatalogueMatch in gridData and a
 * clsSemanticId in gridSemantic. When a gridData row is selected, RefreshSemanticList fills in the
 * matching device-side values and comparison images. Apply assigns the selected catalogue node to
 * the issue's topology node. More selects the nearest ancestor project node asynchronously, opens
 * the catalogue addin, and adds the picked node as a new match with support level OTHER.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PWBaseAddin;
using PWBaseAddin.TopologyScan.Classes;
using PWBaseAddin.TopologyScan.Classes.Actions;
using PWBaseAddin.TopologyScan.Classes.Issues;
using PWBaseAddin.TopologyScan.Interfaces;
using PWID.Enumerations;
using PWID.Interfaces;
using PWUtil5;
using PWUtil5.ButtonLibrary;
using Fdt.Dtm;
using C1.Win.C1FlexGrid;
using System.Collections.Generic;
using System.Xml;
using System.Collections.ObjectModel;

namespace PWTopologyScan.Controls.Issues
{
    public partial class ctrlIssueDeviceMatch : ctrlIssueBase
    {
        /// <summary>
        /// Column keys used to address cells by name; they must match the column names in the
        /// grids' ColumnInfo layouts, or cell lookups and Cols[...] indexing fail.
        /// </summary>
        private const string CCOL_SEMANTICID = "SEMANTICID";
        private const string CCOL_SCANINFO = "SCANINFO";
        private const string CCOL_DEVICEINFO = "DEVICEINFO";
        private const string CCOL_DEVICEDTM = "DEVICEDTM";
        private const string CCOL_MATCH = "MATCH";
        private const string CCOL_SUPPORT = "SUPPORT";

        /// <summary>
        /// Looked up once in the constructor; when it is null, the More button stays disabled and
        /// btMore_Click does nothing.
        /// </summary>
        private IPACTwareDescriptor m_CatalogueAddin;
        /// <summary>
        /// Read from the registry once in the constructor; when true, the debug panel is visible
        /// and row labels in the semantic grid also show the semantic name.
        /// </summary>
        private bool m_ShowSemanticId;
        /// <summary>
        /// When true, RefreshDeviceList lists every catalogue match unfiltered; it stays false
        /// unless the addin implements IAddinTopologyExtension.
        /// </summary>
        protected bool m_ShowAllDevices;

        /// <summary>
        /// Calls only the base constructor and not InitializeComponent, so none of the child
        /// controls exist on an instance built this way.
        /// </summary>
        private ctrlIssueDeviceMatch()
            : base()
        {
        }


        /// <summary>
        /// Creates the control for a device match issue
        /// </summary>
        /// <param name="issue">Issue for this control</param>
        /// <param name="addin">Parent Addin</param>
        public ctrlIssueDeviceMatch(clsIssueBase issue, clsPWAddin addin)
            : base(issue, addin)
        {
            //
            // For the Windows Form Designer
            //
            InitializeComponent();
            if (addin is IAddinTopologyExtension)
                m_ShowAllDevices = (addin as IAddinTopologyExtension).ShowAllDevices;

            // The registry value is upper-cased and compared with "YES"; a missing value defaults
            // to "NO", so semantic names are hidden unless explicitly enabled.
            m_ShowSemanticId = PWUtil5.clsRegistry.GetRegValue(Microsoft.Win32.Registry.LocalMachine, Addin.PACTware.LocalMachineRegistryPath + "PWADDIN", "{626AE439-775D-46E1-AC37-260AED5E0561}", "ShowSemanticId", "NO").ToString().ToUpper() == "YES";
            panelDebug.Visible = m_ShowSemanticId;

            // When the node has at most one issue, Cancel is hidden and Apply takes its place at
            // the right edge of the panel.
            if (issue.Node.IssueList.Count <= 1)
            {
                btCancel.Visible = false;
                btApply.Left = btCancel.Left;
            }

            m_CatalogueAddin = addin.UIKernel.GetAddin("{4B288AF5-5C9F-4092-A5B5-69E46B101BB5}");
            btMore.Enabled = m_CatalogueAddin != null;

            #region fill semantic grid

            // Rows are added in two passes over the same list: entries whose SemanticId is NONE
            // come first, then all others, so NONE entries sit at the top. NotAppliccable entries
            // are skipped in both passes. Row 0 is the fixed header (Rows.Count = 1 in the
            // designer), so data rows start at index 1.
            List<clsSemanticId> valueList = Issue.SemanticIdList.List;
            if (valueList != null)
            {
                Row row = null;
                int rownr;
                foreach (clsSemanticId value in valueList)
                {
                    if (!value.NotAppliccable && value.SemanticId == enumSemanticId.NONE)
                    {
                        row = gridSemantic.Rows.Add();
                        rownr = row.Index;

                        if (m_ShowSemanticId)
                            row[CCOL_SEMANTICID] = value.Name + " (" + (value.IdValuesFlag ? "IdValues\\" : "") + value.SemanticName + ")";
                        else
                            row[CCOL_SEMANTICID] = value.Name;
                        row[CCOL_SCANINFO] = value.DisplayValue;
                        // RefreshSemanticList reads this clsSemanticId back to find the
                        // corresponding value in the selected catalogue match.
                        row.UserData = value;

                        // The Compare result, cast to int, indexes imgLstSemantic, so it must stay
                        // within the five designer images (0 to 4). Comparing with null gives the
                        // initial state before any match is considered.
                        gridSemantic.SetCellImage(rownr, gridSemantic.Cols[CCOL_SEMANTICID].Index, imgLstSemantic.Images[(int)value.Compare(null)]);
                    }
                }
                foreach (clsSemanticId value in valueList)
                {
                    if (!value.NotAppliccable && value.SemanticId != enumSemanticId.NONE)
                    {
                        row = gridSemantic.Rows.Add();
                        rownr = row.Index;
                        if (m_ShowSemanticId)
                            row[CCOL_SEMANTICID] = value.Name + " (" + value.SemanticName + ")";
                        else
                            row[CCOL_SEMANTICID] = value.Name;
                        row[CCOL_SCANINFO] = value.DisplayValue;
                        row.UserData = value;

                        gridSemantic.SetCellImage(rownr, gridSemantic.Cols[CCOL_SEMANTICID].Index, imgLstSemantic.Images[(int)value.Compare(null)]);
                    }
                }
            }

            #endregion

            #region fill device grid

            // Passing null preselects no row; the first row is chosen after sorting.
            RefreshDeviceList(null);

            // Only when at least one data row exists besides the header: the grid is sorted by the
            // MATCH column using that column's sort setting, and the top data row is selected.
            if (gridData.Rows.Count > 1)
            {
                gridData.Sort(SortFlags.UseColSort, gridData.Cols.IndexOf(CCOL_MATCH));
                gridData.Row = 1;
            }

            #endregion

            // Must follow the sort and the row selection because it reads gridData.Row; with no
            // data rows it does nothing and DEVICEINFO stays empty.
            RefreshSemanticList();
      
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            m_CatalogueAddin = null;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Captions are looked up by key "gridData" or "gridSemantic" plus the column index (e.g.
        /// "gridData2" for column 2), with the current caption as fallback, so reordering columns
        /// changes which text each column gets.
        /// </summary>
        protected override void OnUpdateLanguage()
        {
            int i = 0;
            for (i = 0; i < gridData.Cols.Count; i++)
            {
                gridData.Cols[i].Caption = Language.GetString("gridData"+i.ToString(), gridData.Cols[i].Caption);
            }
            for (i = 0; i < gridSemantic.Cols.Count; i++)
            {
                gridSemantic.Cols[i].Caption = Language.GetString("gridSemantic" + i.ToString(), gridSemantic.Cols[i].Caption);
            }
        }

        /// <summary>
        /// Takes the match in the selected gridData row, shows its MatchCalcStr in the debug label,
        /// and for each semantic row looks up the device-side value with GetItem, using the row's
        /// scanned clsSemanticId. Nothing changes when no data row is selected or its UserData is
        /// not a match; a null SemanticIdList updates only the label.
        /// </summary>
        private void RefreshSemanticList()
        {
            int selrow = gridData.Row;
            if (selrow > 0)
            {
                clsCatalogueMatch match = gridData.Rows[selrow].UserData as clsCatalogueMatch;
                if (match != null)
                {
                    clsSemanticIdList list = match.SemanticIdList;
                    lblMatchCalculation.Text = match.MatchCalcStr;

                    if (list != null)
                    {
                        clsSemanticId value = null;
                        clsSemanticId value2 = null;
                        Row row = null;

                        // Index i maps to grid row i + 1 to skip the header: with 3 data rows,
                        // Rows.Count is 4, i runs 0 to 2, and rows 1 to 3 are visited.
                        for (int i = 0; i < gridSemantic.Rows.Count - 1; i++)
                        {
                            value2 = gridSemantic.Rows[i + 1].UserData as clsSemanticId;
                            value = list.GetItem(value2);

                            // Matches with support level OTHER, such as those added through More,
                            // always get image 0 regardless of their values.
                            if (match.SupportLevel == enumSupportLevel.OTHER)
                            {
                                gridSemantic.SetCellImage(i + 1, gridSemantic.Cols[CCOL_SEMANTICID].Index, imgLstSemantic.Images[0]);
                            }
                            else if (value != null)
                            {
                                // The scanned value is compared with the device value from the
                                // match, so the image reflects agreement between the two.
                                gridSemantic.SetCellImage(i + 1, gridSemantic.Cols[CCOL_SEMANTICID].Index, imgLstSemantic.Images[(int)value2.Compare(value)]);
                            }
                            else
                            {
                                gridSemantic.SetCellImage(i + 1, gridSemantic.Cols[CCOL_SEMANTICID].Index, imgLstSemantic.Images[(int)value2.Compare(null)]);
                            }

                            row = gridSemantic.Rows[i + 1];
                            if (value != null)
                            {
                                row[CCOL_DEVICEINFO] = value.DisplayValue;
                            }
                            else
                            {
                                // Cleared so that a value from the previously selected match does
                                // not stay visible.
                                row[CCOL_DEVICEINFO] = "";
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes every data row but keeps the header, then re-adds the matches that pass the
        /// filter. The row of selmatch is selected again if it was added.
        /// </summary>
        private void RefreshDeviceList(clsCatalogueMatch selmatch)
        {
            int selrow = -1;

            if (gridData.Rows.Count > 1)
                gridData.Rows.RemoveRange(1, gridData.Rows.Count - 1);
            Row row = null;
            bool show = false;
            foreach (clsCatalogueMatch match in Issue.CatalogueMatchList)
            {
                show = false;
                // Filter: everything when m_ShowAllDevices is set; otherwise OTHER matches always,
                // and other matches only with MatchValue > 0. For example, a match with value 0
                // and a non-OTHER support level is hidden.
                if (m_ShowAllDevices)
                {
                    show = true;
                }
                else
                {
                    if (match.SupportLevel == enumSupportLevel.OTHER)
                    {
                        show = true;
                    }
                    else
                    {
                        show = match.MatchValue > 0;
                    }
                }
                if (show)
                {
                    row = gridData.Rows.Add();
                    row[CCOL_DEVICEDTM] = match.CatalogueNode.Name;
                    row[CCOL_MATCH] = match.MatchValue;
                    row[CCOL_SUPPORT] = match.SupportLevelString;
                    row.UserData = match;
                    if (match.CatalogueNode.Icon != null)
                    {
                        // Adding the icon and reading it back yields it as an Image at the list's
                        // image size. Removing it again keeps the list at its five designer
                        // entries, so the indices used for semantic images keep their meaning.
                        imgLstSemantic.Images.Add(match.CatalogueNode.Icon);
                        Image im = imgLstSemantic.Images[imgLstSemantic.Images.Count - 1];
                        imgLstSemantic.Images.RemoveAt(imgLstSemantic.Images.Count - 1);
                        gridData.SetCellImage(gridData.Rows.Count - 1, gridData.Cols[CCOL_DEVICEDTM].Index, im);
                    }
                    // Reference comparison: only the same match object is reselected.
                    if (selmatch == match)
                        selrow = row.Index;
                }
            }
             
            // selrow stays -1 when selmatch is null or was filtered out; gridData.Row is then not
            // set here.
            if (selrow > 0)
            {
                gridData.Row = selrow;
            }
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            IssueUIClosed();
        }

        private void btApply_Click(object sender, EventArgs e)
        {
            // Requires a data row to be selected; the header row 0 is never a valid choice.
            if (gridData.Row > 0)
            {
                clsCatalogueMatch match = gridData.Rows[gridData.Row].UserData as clsCatalogueMatch;
                if (match != null)
                {
                    // The device is set with the issue's scanned semantic list, not with the
                    // match's own list.
                    Issue.Node.SetNewDevice(match.CatalogueNode, Issue.SemanticIdList);
                    // When chkSave is checked, the match and the scanned semantic list are also
                    // recorded in the addin's DeviceAssignmentList.
                    if(chkSave.Checked)
                        ((clsPWAddin)ScanEngine.Addin).DeviceAssignmentList.AddDeviceAssignment(match, Issue.SemanticIdList);

                    IssueUIClosed();
                }
            }
        }

        /// <summary>
        /// Signature used to re-post PWBO_SetSelectedProjectNodeCallback to the UI thread.
        /// </summary>
        private delegate void DelegateEndFuncton(IAsyncResult result);

        /// <summary>
        /// Completion callback for the BeginSetSelectedProjectNode call made in btMore_Click. If
        /// invoked off the UI thread, it re-posts itself through BeginInvoke, since it later
        /// touches the grids.
        /// </summary>
        private void PWBO_SetSelectedProjectNodeCallback(IAsyncResult ar)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new DelegateEndFuncton(PWBO_SetSelectedProjectNodeCallback), new object[] { ar });
                return;
            }

            // If EndSetSelectedProjectNode throws, rc stays false and the catalogue window is not
            // shown.
            bool rc = false;

            try
            {
                rc = Addin.UIKernel.PACTwareKernel.EndSetSelectedProjectNode(ar);
            }
            catch (Exception exc)
            {
                PWDebug.ShowException(exc);
            }

            if (rc)
            {
                IPACTwareCatalogueNode node = null;
                // Shows the catalogue addin modally; after it returns, the kernel's
                // SelectedCatalogueNode is taken as the user's pick, and a null node ends the
                // handler.
                AsyncActionHelper.ShowModalWindow(Addin.UIKernel, m_CatalogueAddin, PACTwareEnumUserinterfaceType.NONE, "####ADDDEVICETOPOLOGYSCAN####", null);

                node = Addin.UIKernel.PACTwareKernel.SelectedCatalogueNode;
                if (node != null)
                {
                    clsCatalogueMatch match = null;
                    // A node already in the list (same reference) reuses its existing match
                    // instead of adding a duplicate.
                    foreach (clsCatalogueMatch cat in Issue.CatalogueMatchList)
                    {
                        if (cat.CatalogueNode == node)
                        {
                            match = cat;
                            break;
                        }
                    }
                    if (match == null)
                    {
                        IPACTwareCatalogueNodeInfo info = null;
                        String identinfo = null;
                        ReadOnlyCollection<DeviceIdentInfo> identinfo_fdt12 = null;
                        DeviceIdentInfo ident_fdt12 = null;
                        XmlElement devid = null;
                        string strXml = "";

                        // Identification data is fetched only when a 1.2.1 transformation file
                        // exists for the issue's protocol; otherwise devid and ident_fdt12 stay
                        // null and the match is created without them.
                        string filename = clsActionScanFDT121.GetFDT121XslTransformationFile(Issue.Protocol.Id, Addin.UIKernel.SystemInformation);
                        if (filename != "")
                        {
                            info = node as IPACTwareCatalogueNodeInfo;
                            if (info != null)
                            {
                                string guid = clsGuid.GetGuid(false);
                                // End is called right after Begin on this thread; an exception is
                                // logged and leaves ret null.
                                IAsyncResult ar1 = info.BeginGetIdentificationInformation(guid, Issue.Protocol.Id, null, null);
                                object ret = null;
                                if (ar1 != null)
                                {
                                    try
                                    {
                                        ret = info.EndGetIdentificationInformation(ar1);
                                    }
                                    catch (Exception exc)
                                    {
                                        PWDebug.ShowData(1,"GetIdentificationInformation Exception: " + exc.Message);
                                    }
                                }
                                if (ret != null)
                                {
                                    // The result is either an XML string or a collection of
                                    // DeviceIdentInfo. A non-empty string is transformed with the
                                    // 1.2.1 file.
                                    if (ret is string)
                                    {
                                        identinfo = ret as String;
                                        if (identinfo != "")
                                        {
                                            identinfo = clsActionScanFDT121.TransformXml(filename, identinfo, ref strXml);
                                        }
                                        else
                                        {
                                            // For an empty string, a minimal 1.2 DtmInfo document
                                            // wrapping node.DeviceTypeId is built and transformed
                                            // with the 1.2 file, but only if that file exists.
                                            filename = clsActionScanFDT121.GetFDT12XslTransformationFile(Issue.Protocol.Id, Addin.UIKernel.SystemInformation);
                                            if (filename != "")
                                            {
                                                identinfo = @"<?xml version=""1.0"" encoding=""ISO-8859-1""?>
<FDT xmlns=""x-schema:DTMInformationSchema.xml"" xmlns:fdt=""x-schema:FDTDataTypesSchema.xml"" xmlns:fdtappid=""x-schema:FDTApplicationIdSchema.xml"">
<DtmInfo>
<FDTVersion major=""1"" minor=""2""/>
<fdt:VersionInformation name="""" vendor="""" version="""" date="""" descriptor=""""/>
<DtmDeviceTypes>
" + node.DeviceTypeId + @"</DtmDeviceTypes>
</DtmInfo>
</FDT>
";
                                                identinfo = clsActionScanFDT121.TransformXml(filename, identinfo, ref strXml);
                                            }
                                        }
                                    }
                                    else if (ret is ReadOnlyCollection<DeviceIdentInfo>)
                                    {
                                        identinfo_fdt12 = ret as ReadOnlyCollection<DeviceIdentInfo>;
                                        // Only the first entry is used; an empty collection leaves
                                        // ident_fdt12 null.
                                        if (identinfo_fdt12.Count > 0)
                                        {
                                            ident_fdt12 = identinfo_fdt12[0];
                                        }
                                    }
                                }
                            }
                        }

                        // The transformed XML is parsed, and the first DeviceIdentification
                        // element under the DevId namespace is passed to the new match.
                        if (!String.IsNullOrEmpty(identinfo))
                        {
                            clsXml xml = new clsXml("DevId", @"x-schema:DTMDeviceTypeIdentSchema.xml") { XmlStream = identinfo } ;
                            devid = xml.GetFirstElement(@"DevId:FDT/DevId:DeviceIdentifications/DevId:DeviceIdentification") ;
                        }

                        // Created with support level OTHER, so RefreshDeviceList always shows it
                        // and RefreshSemanticList gives every row image 0. Adding it to the
                        // issue's list keeps it for later refreshes.
                        match = new clsCatalogueMatch(node, Issue.Protocol, devid, ident_fdt12, enumSupportLevel.OTHER);
                        Issue.CatalogueMatchList.Add(match);
                    }
                    // Rebuilds the device grid with the picked match selected, then fills the
                    // semantic columns for it.
                    RefreshDeviceList(match);
                    RefreshSemanticList();
                }
            }
        }

        /// <summary>
        /// Walks up from the issue node's parent to the first ancestor that has a ProjectNode, then
        /// asks the kernel to select it asynchronously; PWBO_SetSelectedProjectNodeCallback
        /// continues from there. When no ancestor has a project node, nothing happens.
        /// </summary>
        private void btMore_Click(object sender, EventArgs e)
        {
            if (m_CatalogueAddin != null)
            {

                IPACTwareProjectNode prn = null;
                clsTopologyNode tn =  Issue.Node.Parent;
                while (tn != null)
                {
                    prn = tn.ProjectNode;
                    if( prn != null )
                        break;
                    tn = tn.Parent;
                }

                if (prn != null)
                {
                    String id = clsGuid.GetGuid(false);
                    Addin.UIKernel.PACTwareKernel.BeginSetSelectedProjectNode(id, prn, PWBO_SetSelectedProjectNodeCallback, new ActionParameterResult<IPACTwareProjectNode>(null, id, prn));
                }
            }

        }

        private void gridData_RowColChange(object sender, EventArgs e)
        {
            // Exceptions from the refresh are reported through PWDebug instead of escaping the
            // grid's event.
            try
            {
                if (gridData.Row > 0)
                {
                    RefreshSemanticList();
                }
            }
            catch(Exception ex)
            {
                PWDebug.ShowException(ex);
            }
        }


        #region Properties

        /// <summary>
        /// Typed view of the base issue; the as-cast yields null for any other issue type.
        /// </summary>
        protected clsIssueDeviceMatch Issue
        {
            get { return base.Issue as clsIssueDeviceMatch; }
        }

        #endregion
    }
}
