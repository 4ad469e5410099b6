/*
 * Checks the rules that need no window: how two semantic ids compare, how a list finds the entry
 * that matches a given id, and the percentage score a catalogue candidate gets when it is added to
 * an issue. Scores are built from real issues and FDT DeviceIdentInfo objects, so each test sets
 * up only the ids it needs.
 */
using PWBaseAddin.TopologyScan.Classes;
using PWBaseAddin.TopologyScan.Classes.Issues;
using Fdt.Dtm;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The rules that the control rests on: comparing values, finding a driver's value, the score.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// SemanticName defaults to the enum name, such as MANUFACTURER; name overrides it, since
        /// NONE entries are told apart by name.
        /// </summary>
        private static clsSemanticId Id(enumSemanticId id, string value, bool notApplicable = false, string name = null)
        {
            return new clsSemanticId { SemanticId = id, SemanticName = name ?? id.ToString(), DisplayValue = value, NotAppliccable = notApplicable };
        }

        [Fact]
        public void Compare_GivesTheFiveResults()
        {
            clsSemanticId manufacturer = Id(enumSemanticId.MANUFACTURER, "0x11");

            // Not applicable on either side beats equal values; two different NONE values give
            // INFO; a null other side gives NOTAVAILABLE; equal or different values of applicable
            // ids give MATCH or NOMATCH.
            Assert.Equal(enumSemanticCompare.NOTAPPLICABLE, Id(enumSemanticId.MANUFACTURER, "0x11", true).Compare(manufacturer));
            Assert.Equal(enumSemanticCompare.NOTAPPLICABLE, manufacturer.Compare(Id(enumSemanticId.MANUFACTURER, "0x11", true)));
            Assert.Equal(enumSemanticCompare.INFO, Id(enumSemanticId.NONE, "x").Compare(Id(enumSemanticId.NONE, "y")));
            Assert.Equal(enumSemanticCompare.NOTAVAILABLE, manufacturer.Compare(null));
            Assert.Equal(enumSemanticCompare.MATCH, manufacturer.Compare(Id(enumSemanticId.MANUFACTURER, "0x11")));
            Assert.Equal(enumSemanticCompare.NOMATCH, manufacturer.Compare(Id(enumSemanticId.MANUFACTURER, "0x12")));
        }

        [Fact]
        public void GetItem_FindsBySemanticIdAndForNoneBySemanticName()
        {
            clsSemanticIdList list = new clsSemanticIdList();
            list.List.Add(Id(enumSemanticId.NONE, "LT-101", name: "TAG"));
            list.List.Add(Id(enumSemanticId.MANUFACTURER, "0x11", name: "VENDOR"));

            // The lookup ignores the probe's value and, outside NONE, the name: a MANUFACTURER
            // probe holding 0x12 returns the stored 0x11 entry named VENDOR.
            Assert.Equal("0x11", list.GetItem(Id(enumSemanticId.MANUFACTURER, "0x12")).DisplayValue);
            Assert.Equal("LT-101", list.GetItem(Id(enumSemanticId.NONE, "", name: "TAG")).DisplayValue);
            // There is no NONE entry named ADDRESS and no REVISION entry at all, so both lookups
            // give null.
            Assert.Null(list.GetItem(Id(enumSemanticId.NONE, "", name: "ADDRESS")));
            Assert.Null(list.GetItem(Id(enumSemanticId.REVISION, "2")));
        }

        private static clsCatalogueMatch Score(clsSemanticIdList scanned, string manufacturer, string deviceType)
        {
            // Each call makes a fresh issue, so scores from earlier calls do not mix; MatchValue
            // is read after the match is added to CatalogueMatchList.
            clsIssueDeviceMatch issue = new clsIssueDeviceMatch(new clsTopologyNode(null), null, new clsProtocol("HART"), scanned);
            DeviceIdentInfo info = new DeviceIdentInfo();
            info.IdValues.Add("MANUFACTURER", manufacturer);
            // A null device type leaves it out of the driver's values.
            if (deviceType != null)
                info.IdValues.Add("DEVICETYPE", deviceType);
            clsCatalogueMatch match = new clsCatalogueMatch(null, issue.Protocol, null, info, enumSupportLevel.GENERIC);
            issue.CatalogueMatchList.Add(match);
            return match;
        }

        [Fact]
        public void MatchValue_ScoresTheApplicableIdsWhenAdded()
        {
            clsSemanticIdList scanned = new clsSemanticIdList();
            scanned.List.Add(Id(enumSemanticId.NONE, "LT-101", name: "TAG"));
            scanned.List.Add(Id(enumSemanticId.MANUFACTURER, "0x11"));
            scanned.List.Add(Id(enumSemanticId.DEVICETYPE, "0x25"));
            scanned.List.Add(Id(enumSemanticId.REVISION, "2", true));

            // TAG is NONE and REVISION is not applicable, so only manufacturer and device type
            // count: both matching gives 100, a missing device type gives 1 of 2 = 50, and a wrong
            // manufacturer gives 0 even though the device type matches.
            Assert.Equal(100, Score(scanned, "0x11", "0x25").MatchValue);
            Assert.Equal(50, Score(scanned, "0x11", null).MatchValue);
            Assert.Equal(0, Score(scanned, "0x12", "0x25").MatchValue);

            clsSemanticIdList infoOnly = new clsSemanticIdList();
            infoOnly.List.Add(Id(enumSemanticId.NONE, "LT-101", name: "TAG"));
            infoOnly.List.Add(Id(enumSemanticId.MANUFACTURER, "0x11", true));
            // The manufacturer is not applicable and the scan has no device type, so nothing
            // counts and the score is 0.
            Assert.Equal(0, Score(infoOnly, "0x11", "0x25").MatchValue);
        }
    }
}
