/*
 * Checks the supporting pieces of the model library. It covers the ascending list of supported
 * versions and the version a new ExcelModelInformation starts with, and unit-aware comparison of
 * quantities. It also checks that each resource key the generated translations designer reads
 * exists in the embedded resources, and that workbook cells survive a save and reopen through the
 * EPPlus wrapper.
 */
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using GARVEREN.DataAccess.Excel.Wrappers;
using GARVEREN.DataAccess.Models;
using GARVEREN.DataAccess.Models.Extensions;
using GARVEREN.DataAccess.Models.Infrastructure;
using GARVEREN.DataAccess.Models.Resources;
using UnitsNet;
using UnitsNet.Units;
using Xunit;

namespace GARVEREN.Tests
{
    public class ModelsTests
    {
        [Fact]
        public void Supported_versions_ascend_and_a_new_model_takes_the_newest()
        {
            var versions = ExcelConstants.SupportedGarverenVersions;
            Assert.Equal(versions.OrderBy(v => v), versions);
            Assert.Equal("1.0.0", versions.First().ToString());
            // A fresh model information object takes the last, and highest, supported version.
            Assert.Equal(versions.Last(), new ExcelModelInformation().Version);
        }

        [Fact]
        public void Quantities_compare_across_units_within_the_delta()
        {
            Assert.True(Length.FromMeters(1).UnitsNetEquals(Length.FromCentimeters(100)));
            // The gap between 1 m and 1.001 m is 1 mm, and the comparison rejects it.
            Assert.False(Length.FromMeters(1).UnitsNetEquals(Length.FromMeters(1.001)));
            Assert.True(new[] { Force.FromKilonewtons(1) }.UnitsNetSequenceEquals(new[] { Force.FromNewtons(1000) }));
            // A null second sequence compares as unequal.
            Assert.False(new[] { Force.FromKilonewtons(1) }.UnitsNetSequenceEquals(null));
            Assert.Equal(Length.From(2, LengthUnit.Meter), 2.0.CreateUnit<Length>());
        }

        [Fact]
        public void Every_translation_the_designer_names_is_embedded()
        {
            // The designer source is read as text from the source tree under TestPaths.Root.
            var designer = File.ReadAllText(Path.Combine(TestPaths.Root, "GARVEREN.DataAccess.Models/src/Resources/ExcelEnumTranslations.Designer.cs"));
            // Each GetString("key") call in the designer yields its quoted key.
            var keys = Regex.Matches(designer, "GetString\\(\"([^\"]+)\"").Select(m => m.Groups[1].Value).ToList();
            // The set is created if needed and parent cultures are not tried, so only invariant
            // resources are searched.
            var set = ExcelEnumTranslations.ResourceManager.GetResourceSet(CultureInfo.InvariantCulture, true, false);

            Assert.NotEmpty(keys);
            Assert.All(keys, key => Assert.False(string.IsNullOrWhiteSpace(set.GetString(key)), key));
            Assert.Equal("SI", ExcelEnumTranslations.ExcelSystemOfUnits_Metric_1);
        }

        [Fact]
        public void Workbook_cells_round_trip_through_the_wrapper()
        {
            var saved = new MemoryStream();
            using (var wrapper = new EPPlusWrapper())
            {
                wrapper.CreateNew("Nodes");
                wrapper.SetValue(1, 1, "NAME");
                wrapper.SetValue(2, 1, 2.5);
                wrapper.CreateWorksheet("Members");
                wrapper.SaveAs(saved);
            }

            // The stream is rewound to its start so that Open reads the workbook just written.
            saved.Position = 0;
            using (var wrapper = new EPPlusWrapper())
            {
                wrapper.Open(saved);
                Assert.Equal(new[] { "Nodes", "Members" }, wrapper.GetWorksheetNames());
                Assert.True(wrapper.SetCurrentWorksheet("Nodes"));
                Assert.False(wrapper.SetCurrentWorksheet("Missing"));
                // Nodes is selected again after the failed switch, so the reads below do not
                // depend on what a failed call leaves selected.
                Assert.True(wrapper.SetCurrentWorksheet("Nodes"));
                Assert.Equal("NAME", wrapper.GetStringValue(1, 1));
                Assert.Equal(2.5, wrapper.GetValue<double>(2, 1));
            }
        }
    }
}
