/*
 * Shared helpers and tests for the device-match control as the example opens it. ControlTestBase
 * hosts the control in one window per test instance, finds child controls by name, reads grid
 * columns from row 1 down, and recolours the compare images so that an image's index can be read
 * back from a grid cell. ControlTests checks the two grids, the scores, the selected row, the
 * debug panel turned on by a registry value, and the captions taken from the add-in's language
 * table. Parallel runs are disabled for the whole assembly because the tests use
 * Application.OpenForms and a machine-wide registry key.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Example;
using Microsoft.Win32;
using PWTopologyScan.Controls.Issues;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Shows a control of the example in a window and reads its parts as a user sees them.
    /// </summary>
    public abstract class ControlTestBase : IDisposable
    {
        /// <summary>
        /// One form per test instance; Dispose releases it together with the controls added to it.
        /// </summary>
        private readonly Form m_Form = new Form();

        public void Dispose() { m_Form.Dispose(); }

        protected ctrlIssueDeviceMatch Show(ctrlIssueDeviceMatch control)
        {
            m_Form.Controls.Add(control);
            m_Form.Show();
            // Lets the newly shown window process its pending messages before the test reads or
            // clicks anything.
            Application.DoEvents();
            return control;
        }

        protected static T Find<T>(Control control, string name) where T : Control
        {
            // Searches all descendants; Single throws when the name is missing or used twice, so a
            // renamed control fails the test.
            return (T)control.Controls.Find(name, true).Single();
        }

        protected static object[] Column(ExampleSetup example, string grid, string col)
        {
            C1FlexGrid flexGrid = Find<C1FlexGrid>(example.Control, grid);
            // Row 0 holds the captions, so data rows run from 1 to Count - 1; each cell is read by
            // the column's name, such as "MATCH".
            return Enumerable.Range(1, flexGrid.Rows.Count - 1).Select(r => flexGrid.Rows[r][col]).ToArray();
        }

        /// <summary>
        /// The shipped compare images are blank alike; this gives each a colour that tells its index.
        /// </summary>
        protected static void MarkImages(ctrlIssueDeviceMatch control)
        {
            // Reads the private image list by reflection; if the field name does not match,
            // GetField returns null and this line throws.
            ImageList images = (ImageList)typeof(ctrlIssueDeviceMatch).GetField("imgLstSemantic", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control);
            // Replaces the first five images; image i gets red 10 * i in its top-left pixel, so
            // index 2 has red 20.
            for (int i = 0; i < 5; i++)
            {
                Bitmap image = new Bitmap(16, 16);
                image.SetPixel(0, 0, Color.FromArgb(255, 10 * i, 0, 0));
                images.Images[i] = image;
            }
        }

        protected static int[] ImageIndices(ExampleSetup example)
        {
            C1FlexGrid grid = Find<C1FlexGrid>(example.Control, "gridSemantic");
            // Reverses MarkImages: red 20 divided by 10 gives index 2; the cell image in column 0
            // of each data row must be a Bitmap.
            return Enumerable.Range(1, grid.Rows.Count - 1).Select(r => ((Bitmap)grid.Rows[r].Images[0]).GetPixel(0, 0).R / 10).ToArray();
        }
    }

    /// <summary>
    /// What the control shows and does, opened as the example opens it.
    /// </summary>
    public class ControlTests : ControlTestBase
    {
        [Fact]
        public void Open_FillsBothGridsWithTheBestMatchSelected()
        {
            ExampleSetup example = new ExampleSetup(false);
            Show(example.Control);

            Assert.Equal(new object[] { "Tag", "Address", "Manufacturer", "Device type", "Revision" }, Column(example, "gridSemantic", "SEMANTICID"));
            Assert.Equal(new object[] { "LT-101", "3", "0x11", "0x25", "2" }, Column(example, "gridSemantic", "SCANINFO"));
            // the wrong device type scores 0 and is left out
            Assert.Equal(new object[] { "Level LS-100 DTM", "Level family DTM", "Vendor generic DTM" }, Column(example, "gridData", "DEVICEDTM"));
            // Scores are whole percentages: the second candidate matches 2 of 3 ids and shows 66,
            // not 67.
            Assert.Equal(new object[] { 100, 66, 33 }, Column(example, "gridData", "MATCH"));
            // Row 1 is the first data row, which holds the highest score.
            Assert.Equal(1, Find<C1FlexGrid>(example.Control, "gridData").Row);
            Assert.Equal(new object[] { "", "", "0x11", "0x25", "2" }, Column(example, "gridSemantic", "DEVICEINFO"));
            Assert.False(Find<Panel>(example.Control, "panelDebug").Visible);
        }

        [Fact]
        public void ShowAllDevices_ListsTheCandidatesThatDoNotMatch()
        {
            // true makes the example list every candidate, so the one scoring 0 appears last.
            ExampleSetup example = new ExampleSetup(true);
            Show(example.Control);

            Assert.Equal(new object[] { 100, 66, 33, 0 }, Column(example, "gridData", "MATCH"));
            Assert.Equal("Pressure PT-20 DTM", Column(example, "gridData", "DEVICEDTM")[3]);
        }

        [Fact]
        public void SelectingACandidate_ComparesTheScannedValuesWithIt()
        {
            ExampleSetup example = new ExampleSetup(false);
            Show(example.Control);
            C1FlexGrid grid = Find<C1FlexGrid>(example.Control, "gridData");
            // The images are marked after Show, so the indices read below come from the images set
            // when the row changes.
            MarkImages(example.Control);

            grid.Row = 2;
            Assert.Equal(new object[] { "", "", "0x11", "0x25", "" }, Column(example, "gridSemantic", "DEVICEINFO"));
            // Equal indices mean equal compare results: tag and address share 0, the matching
            // manufacturer and device type 2, and the revision this candidate lacks 4; on row 1
            // the revision matches and also shows 2.
            Assert.Equal(new[] { 0, 0, 2, 2, 4 }, ImageIndices(example));
            // 2 matching ids out of 3 applicable gives 66, so the fraction is truncated.
            Assert.EndsWith("Matched 2 of 3: 66", Find<Label>(example.Control, "lblMatchCalculation").Text);

            grid.Row = 1;
            Assert.Equal(new[] { 0, 0, 2, 2, 2 }, ImageIndices(example));
        }

        [Fact]
        public void RegistryValue_ShowsTheDebugPanelAndSemanticNames()
        {
            string path = @"SOFTWARE\StandInHost\PWADDIN\{626AE439-775D-46E1-AC37-260AED5E0561}";
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(path))
                key.SetValue("ShowSemanticId", "yes");
            try
            {
                ExampleSetup example = new ExampleSetup(false);
                Show(example.Control);

                Assert.True(Find<Panel>(example.Control, "panelDebug").Visible);
                // With the setting on, each name carries its semantic id in brackets and the
                // calculation label names each id's compare result.
                Assert.Equal(new object[] { "Tag (TAG)", "Address (ADDRESS)", "Manufacturer (MANUFACTURER)", "Device type (DEVICETYPE)", "Revision (REVISION)" }, Column(example, "gridSemantic", "SEMANTICID"));
                Assert.Contains("DEVICETYPE: MATCH", Find<Label>(example.Control, "lblMatchCalculation").Text);
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(path);
            }
        }

        [Fact]
        public void Language_GivesTheCaptionsAndTexts()
        {
            ExampleSetup example = new ExampleSetup(false);
            // Keys are control names, plus the column index for grid columns; the test expects the
            // label1 entry to leave that label's text unchanged, while column 1, which has no key,
            // keeps "Match".
            example.Addin.Language["gridData0"] = "Treiber";
            example.Addin.Language["gridSemantic2"] = "Gerät";
            example.Addin.Language["btMore"] = "Mehr ...";
            example.Addin.Language["label1"] = "Berechnung:";
            Show(example.Control);

            C1FlexGrid data = Find<C1FlexGrid>(example.Control, "gridData");
            Assert.Equal(new[] { "Treiber", "Match" }, new[] { data.Cols[0].Caption, data.Cols[1].Caption });
            Assert.Equal("Gerät", Find<C1FlexGrid>(example.Control, "gridSemantic").Cols[2].Caption);
            Assert.Equal("Mehr ...", Find<Button>(example.Control, "btMore").Text);
            Assert.Equal("Matchcalculation:", Find<Label>(example.Control, "label1").Text);
        }
    }
}
