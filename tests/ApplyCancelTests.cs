/*
 * Drives the device-match control through its Apply and Cancel buttons and checks the effects on
 * the example's topology node, on the add-in's saved driver assignments and on the count of
 * UIClosed events. xUnit creates a new class instance for each test, so m_Closed starts at zero in
 * every test.
 */
using System.Windows.Forms;
using Example;
using PWBaseAddin.TopologyScan.Classes;
using PWBaseAddin.TopologyScan.Classes.Issues;
using PWTopologyScan.Controls.Issues;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Apply gives the node the selected driver and may save it; Cancel closes the issue UI.
    /// </summary>
    public class ApplyCancelTests : ControlTestBase
    {
        /// <summary>
        /// Counts UIClosed events from every control shown through ShowCounted; in the Cancel test
        /// one counter serves both controls.
        /// </summary>
        private int m_Closed;

        /// <summary>
        /// Hooks the counter up before Show adds the control to the window, then returns the same
        /// control so the call can be chained.
        /// </summary>
        private ctrlIssueDeviceMatch ShowCounted(ctrlIssueDeviceMatch control)
        {
            control.UIClosed += (sender, e) => m_Closed++;
            return Show(control);
        }

        [Fact]
        public void Apply_GivesTheNodeTheDriverAndSavesOnlyWhenChecked()
        {
            ExampleSetup example = new ExampleSetup(false);
            ShowCounted(example.Control);

            // The best match is preselected (row 1) and the save box is unchecked, so Apply gives
            // the node the driver and the scanned ids but stores no assignment.
            Find<Button>(example.Control, "btApply").PerformClick();
            Assert.Equal("Level LS-100 DTM", example.Node.Device.Name);
            Assert.Same(example.Issue.SemanticIdList, example.Node.SemanticIdList);
            Assert.Empty(example.Addin.DeviceAssignmentList.Assignments);
            Assert.Equal(1, m_Closed);

            // With saving on, the first Apply keeps row 1 and the second picks row 2; the test
            // expects a single assignment, keyed by the scanned manufacturer, device type and
            // revision and holding the row-2 driver.
            Find<CheckBox>(example.Control, "chkSave").Checked = true;
            Find<Button>(example.Control, "btApply").PerformClick();
            Find<C1.Win.C1FlexGrid.C1FlexGrid>(example.Control, "gridData").Row = 2;
            Find<Button>(example.Control, "btApply").PerformClick();
            var assignment = Assert.Single(example.Addin.DeviceAssignmentList.Assignments);
            Assert.Equal("MANUFACTURER=0x11;DEVICETYPE=0x25;REVISION=2", assignment.Key);
            Assert.Equal("Level family DTM", assignment.Value.Name);
        }

        [Fact]
        public void Apply_WithoutASelectedCandidateDoesNothing()
        {
            ExampleSetup example = new ExampleSetup(false);
            ShowCounted(example.Control);

            // Row 0 is the caption row, so no candidate is selected; Apply must neither assign a
            // device nor close.
            Find<C1.Win.C1FlexGrid.C1FlexGrid>(example.Control, "gridData").Row = 0;
            Find<Button>(example.Control, "btApply").PerformClick();
            Assert.Null(example.Node.Device);
            Assert.Equal(0, m_Closed);
        }

        [Fact]
        public void Cancel_IsHiddenWithOneIssueAndClosesTheUIWithTwo()
        {
            ExampleSetup example = new ExampleSetup(false);
            Assert.False(Find<Button>(ShowCounted(example.Control), "btCancel").Visible);

            // This second issue on the same node is never stored, yet it is expected to make
            // Cancel visible in the new control, so creating it is what gives the node two issues.
            new clsIssueDeviceMatch(example.Node, example.Issue.ScanEngine, example.Issue.Protocol, new clsSemanticIdList());
            ctrlIssueDeviceMatch control = ShowCounted(new ctrlIssueDeviceMatch(example.Issue, example.Addin));
            Button cancel = Find<Button>(control, "btCancel");
            Assert.True(cancel.Visible);
            // Cancel closes the UI once without giving the node a device.
            cancel.PerformClick();
            Assert.Null(example.Node.Device);
            Assert.Equal(1, m_Closed);
        }
    }
}
