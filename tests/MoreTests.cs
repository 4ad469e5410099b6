/*
 * Tests the More button, which makes the host show its modal catalogue window. A WinForms timer
 * started before the click finds that window among the open forms and either picks a driver by
 * name or cancels. The test then pumps messages for about a second so the control can finish after
 * the host answers. Afterwards it checks how many candidates the issue holds, which row is
 * selected and what values and compare images that row shows, and it also covers a node with no
 * project node among its ancestors and a host without the catalogue add-in.
 */
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Example;
using PWBaseAddin.TopologyScan.Classes;
using PWBaseAddin.TopologyScan.Classes.Issues;
using PWID.StandIn;
using PWTopologyScan.Controls.Issues;
using Xunit;

namespace Tests
{
    /// <summary>
    /// "More ...": a driver picked in the host's catalogue window becomes a candidate.
    /// </summary>
    public class MoreTests : ControlTestBase
    {
        /// <summary>
        /// Clicks "More ..." and, when the catalogue window opens, picks the driver or (null) cancels;
        /// false when no catalogue window opened.
        /// </summary>
        private bool More(ctrlIssueDeviceMatch control, string pick)
        {
            Show(control);
            bool opened = false;
            // ShowDialog blocks inside the click below, so the window can only be driven from a
            // timer, whose Tick runs in the dialog's own message loop.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                CatalogueWindow window = Application.OpenForms.OfType<CatalogueWindow>().FirstOrDefault();
                if (window == null)
                    return;
                timer.Stop();
                opened = true;
                ListBox list = Find<ListBox>(window, "listCatalogue");
                // With a null pick no node matches, so nothing is selected and Cancel is clicked;
                // an unknown name would also select nothing but press OK, which the host turns
                // into a null selection.
                list.SelectedItem = list.Items.Cast<CatalogueNode>().FirstOrDefault(node => node.Name == pick);
                Find<Button>(window, pick == null ? "btCancel" : "btOk").PerformClick();
            };
            timer.Start();
            Find<Button>(control, "btMore").PerformClick();
            // the host's callback comes on a worker thread and is posted to the UI thread
            for (int i = 0; i < 40; i++)
            {
                // 40 rounds of 25 ms give the callback about a second to arrive.
                Thread.Sleep(25);
                Application.DoEvents();
            }
            timer.Dispose();
            // False when the timer never saw the window, for example when the click did not reach
            // the host.
            return opened;
        }

        private static object Selected(ExampleSetup example, string col)
        {
            C1FlexGrid grid = Find<C1FlexGrid>(example.Control, "gridData");
            // Reads the cell in the currently selected grid row.
            return grid.Rows[grid.Row][col];
        }

        [Theory]
        [InlineData("Level LS-200 DTM", "0x11", "0x26", "1")]
        [InlineData("Level LS-90 DTM", "0x11", "0x24", "5")]
        [InlineData("Radar RD-7 DTM", "0x22", "0x07", "")]
        public void PickedDriver_IsAddedAsOtherAndSelectedWithItsValues(string driver, string manufacturer, string deviceType, string revision)
        {
            ExampleSetup example = new ExampleSetup(false);
            MarkImages(example.Control);

            Assert.True(More(example.Control, driver));
            // The picked driver is not one of the four existing candidates, so it is added as a
            // fifth, with support OTHER.
            Assert.Equal(5, example.Issue.CatalogueMatchList.Count);
            Assert.Equal(driver, Selected(example, "DEVICEDTM"));
            Assert.Equal("OTHER", Selected(example, "SUPPORT"));
            Assert.Equal(new object[] { "", "", manufacturer, deviceType, revision }, Column(example, "gridSemantic", "DEVICEINFO"));
            // Every row of the added candidate reads image 0, unlike a scored candidate's 0, 0, 2,
            // 2, 2.
            Assert.Equal(new[] { 0, 0, 0, 0, 0 }, ImageIndices(example));
        }

        [Fact]
        public void PickedCandidate_IsOnlySelected()
        {
            ExampleSetup example = new ExampleSetup(false);

            Assert.True(More(example.Control, "Level family DTM"));
            // Picking a driver already in the list keeps the count at 4 and only moves the
            // selection to it; its values are the same as row 2's in ControlTests.
            Assert.Equal(4, example.Issue.CatalogueMatchList.Count);
            Assert.Equal("Level family DTM", Selected(example, "DEVICEDTM"));
            Assert.Equal(new object[] { "", "", "0x11", "0x25", "" }, Column(example, "gridSemantic", "DEVICEINFO"));
        }

        [Fact]
        public void CancelInTheCatalogue_AddsNothing()
        {
            ExampleSetup example = new ExampleSetup(false);

            // The window did open; cancelling leaves the list and the best-match selection as they
            // were.
            Assert.True(More(example.Control, null));
            Assert.Equal(4, example.Issue.CatalogueMatchList.Count);
            Assert.Equal("Level LS-100 DTM", Selected(example, "DEVICEDTM"));
        }

        [Fact]
        public void NoAncestorWithAProjectNode_DoesNothing()
        {
            ExampleSetup example = new ExampleSetup(false);
            // Two nested topology nodes and no project node, as the test's name says; More is
            // expected to open no window and to add nothing.
            clsIssueDeviceMatch issue = new clsIssueDeviceMatch(new clsTopologyNode(new clsTopologyNode(null)), example.Issue.ScanEngine, example.Issue.Protocol, example.Issue.SemanticIdList);

            Assert.False(More(new ctrlIssueDeviceMatch(issue, example.Addin), "Level LS-200 DTM"));
            Assert.Empty(issue.CatalogueMatchList);
        }

        [Fact]
        public void WithoutTheCatalogueAddin_MoreIsDisabled()
        {
            // The second flag leaves the catalogue add-in out, as the test's name says, so More is
            // disabled before anything is shown.
            Assert.False(Find<Button>(new ExampleSetup(false, false).Control, "btMore").Enabled);
        }
    }
}
