/*
 * Checks workbook export and import end to end, each step run in a fresh scope of the dependency
 * container. Most tests build the sample objects, export them to workbook bytes at a chosen
 * version, may rewrite one cell, and import the bytes again. They then check the validation
 * messages and the differences the comparer reports between the objects sent out and those read
 * back. One test runs the validator straight on a model for both directions, and the last checks
 * enum texts with the mappers alone.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GARVEREN.Bootstrappers.SimpleInjector4;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Implementation.EnumMapping;
using GARVEREN.DataAccess.Models;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Interfaces;
using GARVEREN.DataAccess.Models.Libraries;
using GARVEREN.DataAccess.Models.Loads;
using GARVEREN.DataAccess.Models.StructuralElements;
using GARVEREN.DataAccess.Models.Subtypes;
using GARVEREN.Infrastructure.Events;
using GARVEREN.Infrastructure.Extensions;
using OfficeOpenXml;
using UnitsNet;
using Xunit;

namespace GARVEREN.Tests
{
    public class WorkbookTests
    {
        /// <summary>
        /// Static, so every test shares one container; each call to InScope takes its own scope
        /// from it.
        /// </summary>
        private static readonly SimpleInjectorBootstrapper Bootstrapper = new SimpleInjectorBootstrapper();

        internal static T InScope<T>(Func<IServiceProvider, T> work)
        {
            var scope = Bootstrapper.CreateScope();
            // The cast gives null for a scope that is not disposable, and using skips disposal
            // then; otherwise the scope is disposed once work returns, so the result must not need
            // its services afterwards.
            using (scope as IDisposable) return work(scope);
        }

        /// <summary>
        /// Every LogEvent message published in the scope during the export goes to log, and a null
        /// log drops them; a failed export fails the calling test with its validation results as
        /// the assertion message.
        /// </summary>
        internal static byte[] Export(IEnumerable<IExcelModuleObject> objects, Version version, List<string> log = null)
            => InScope(scope =>
            {
                // Subscribed before the export so the messages written during it are caught; the
                // subscription belongs to this scope only.
                scope.GetService<IEventService>().Subscribe<LogEvent>(e => log?.Add(e.Message));
                using (var stream = new MemoryStream())
                {
                    var result = scope.GetService<IExcelExportService>().Export(stream, new ExcelModel(objects.ToList(), new List<ExcelValidationResult>(), ExcelSystemOfUnits.Metric), version);
                    Assert.True(result.IsSuccess, ExcelValidationResult.Format(result.ValidationResults));
                    return stream.ToArray();
                }
            });

        internal static ExcelModel Import(byte[] workbook) => InScope(scope => scope.GetService<IExcelImportService>().Import(new MemoryStream(workbook)));

        /// <summary>
        /// Tests pick messages by substring or by index 0, so index 0 relies on the order in which
        /// the import reports errors.
        /// </summary>
        private static string[] Messages(ExcelModel model) => model.ValidationErrors.Select(error => error.ToString()).ToArray();

        /// <summary>
        /// Row 1 holds the headers, so row 2 is a sheet's first object; a null value empties the
        /// cell.
        /// </summary>
        private static byte[] Spoil(byte[] workbook, string sheet, int row, string header, object value)
        {
            using (var package = new ExcelPackage(new MemoryStream(workbook)))
            {
                var worksheet = package.Workbook.Worksheets[sheet];
                var column = 1;
                while (worksheet.Cells[1, column].Text != header) column++;
                worksheet.Cells[row, column].Value = value;
                return package.GetAsByteArray();
            }
        }

        [Fact]
        public void Every_object_kind_round_trips_through_the_latest_version()
        {
            var objects = SampleModel.Objects();
            var log = new List<string>();

            var model = Import(Export(objects, new Version(2, 3, 0), log));

            Assert.Empty(Messages(model));
            Assert.Equal(new Version(2, 3, 0), model.OriginalVersion);
            Assert.Equal(ExcelSystemOfUnits.Metric, model.SystemOfUnits);
            Assert.Empty(ModelComparer.Differences(objects, model.Objects));
            // The sample must therefore hold two curve members.
            Assert.Contains(log, message => message.StartsWith("Writing 2 ExcelStructuralCurveMember object(s)"));
        }

        [Fact]
        public void An_older_version_drops_what_it_does_not_know_and_converts_the_rest()
        {
            var objects = SampleModel.Objects();
            // Set so that its conversion shows among the differences: from a 1.0.5 file it comes
            // back as EC_Standard_EN.
            objects.OfType<ExcelModelInformation>().Single().NationalCode = ExcelNationalCode.EC_BS_EN;

            var workbook = Export(objects, new Version(1, 0, 5));
            var model = Import(workbook);

            // Dropping objects the old version lacks raises no validation message.
            Assert.Empty(Messages(model));
            // Form code 8 has the same number in 1.0.5 files.
            var formCode8 = Import(Spoil(workbook, "StructuralCrossSection", 2, "Form code", 8));
            Assert.Equal(8, formCode8.Objects.OfType<ExcelStructuralCrossSection>().Single(cs => cs.Name == "CS1").FormCode);
            Assert.Equal(new Version(1, 0, 5), model.OriginalVersion);
            // The model information reads back the file's own version, each object kind 1.0.5
            // lacks is reported missing, and the combination type becomes null.
            var expected = new[]
            {
                "ExcelModelInformation:Model.Version: 1.0.5 != 2.3.0",
                "ExcelModelInformation:Model.NationalCode: EC_BS_EN != EC_Standard_EN",
                "missing ExcelStructuralPointSupport:Sb1", "ExcelStructuralLoadCombination:CO1.Type: Linear != null",
                "missing ExcelStructuralCurveActionThermal:LT1", "missing ExcelStructuralSurfaceActionThermal:ST1",
                "missing ExcelStructuralSurfaceActionDistribution:SD1", "missing ExcelStructuralPointSupportDeformation:D1",
                "missing ExcelResultInternalForce1D:", "missing ExcelResultInternalForce2D:", "missing ExcelStructuralProxyElement:P1",
            };
            // Both sides are sorted so the order the comparer reports in does not matter.
            Assert.Equal(expected.OrderBy(x => x), ModelComparer.Differences(objects, model.Objects).OrderBy(x => x));
        }

        [Fact]
        public void Spoilt_cells_come_back_as_validation_messages()
        {
            var workbook = Export(SampleModel.Objects(), new Version(2, 3, 0));

            var badNumber = Import(Spoil(workbook, "StructuralPointConnection", 2, "Coordinate X [m]", "abc"));
            Assert.Contains("The field 'Coordinate X [m]' with value 'abc' could not be read as 'Double'.", Messages(badNumber)[0]);
            // The node with the unreadable coordinate is left out of the model, not read with a
            // default.
            Assert.DoesNotContain(badNumber.Objects, o => o is ExcelStructuralPointConnection node && node.Name == "N1");

            var badEnum = Import(Spoil(workbook, "StructuralCrossSection", 2, "Cross-section Type", "Manufacturd"));
            // A misspelt enum text gives an Info message, and the field then counts as empty,
            // which gives an error.
            Assert.Contains(badEnum.ValidationErrors, e => e.Severity == ExcelValidationMessageSeverity.Info && e.ToString().Contains("Unable to parse 'Manufacturd'"));
            Assert.Contains(Messages(badEnum), m => m.Contains("'Cross-section Type' must not be empty."));

            var emptyName = Import(Spoil(workbook, "StructuralMaterial", 2, "Name", null));
            Assert.Contains("'Name' must not be empty.", Messages(emptyName)[0]);

            var unknownMaterial = Import(Spoil(workbook, "StructuralCrossSection", 2, "Material", "S999"));
            Assert.Contains("The field 'Material' with value 'S999' references an entry on the 'StructuralMaterial' sheet", Messages(unknownMaterial)[0]);

            // Row 3 is given the name row 2 already has.
            var duplicate = Import(Spoil(workbook, "StructuralPointConnection", 3, "Name", "N1"));
            Assert.Contains("The field 'Name' with value 'N1' has the same value as on row #2", Messages(duplicate)[0]);

            // A spline segment without a readable node count is reported, not thrown.
            foreach (var spline in new[] { "Spline", "Spline-x" })
                Assert.Contains(Messages(Import(Spoil(workbook, "StructuralCurveMember", 2, "Segments", spline))), m => m.Contains("Failed to parse the number of nodes of 'Spline'"));

            // 1.5 is outside the relative range 0 to 1; the message names the field "Position X",
            // not the header text.
            var outOfRange = Import(Spoil(workbook, "StructuralPointSupport", 3, "Position x [m]", 1.5));
            Assert.Contains("The field 'Position X' must be between 0 and 1", Messages(outOfRange)[0]);

            // The second spelling of an enum text reads as well.
            var american = Import(Spoil(workbook, "StructuralCurveMember", 2, "System line", "Center"));
            // "Center" is read as Centre with no message.
            Assert.Empty(Messages(american));
            Assert.Equal(ExcelCurveAlignment.Centre, american.Objects.OfType<ExcelStructuralCurveMember>().Single(m => m.Name == "B1").SystemLine);
        }

        [Fact]
        public void An_emptied_id_cell_is_given_a_new_id()
        {
            var workbook = Export(SampleModel.Objects(), new Version(2, 3, 0));

            var model = Import(Spoil(workbook, "StructuralPointConnection", 2, "Id", null));

            var nodes = model.Objects.OfType<ExcelStructuralPointConnection>().ToList();
            Assert.NotEqual(Guid.Empty, nodes.Single(node => node.Name == "N1").Id);
            Assert.Equal(nodes.Count, nodes.Select(node => node.Id).Distinct().Count());
        }

        [Fact]
        public void A_model_is_validated_alone_for_export_and_for_import()
        {
            var objects = SampleModel.Objects();
            // The first cross-section is CS1, the one the assertions below expect reported and
            // dropped.
            objects.OfType<ExcelStructuralCrossSection>().First().Material = null;
            // A trapezoidal vector load that falls to nothing at its end.
            var load = objects.OfType<ExcelStructuralCurveActionFree>().Single();
            (load.Distribution, load.Direction, load.Value) = (ExcelCurveDistribution.Trapezoidal, ExcelActionDirection.Vector, null);
            // Start vector of -2 kN/m along X; the end vector is zero, so the load falls to
            // nothing.
            load.DirectionVector = new ExcelLoadDirectionVector<ForcePerLength> { X = ForcePerLength.FromKilonewtonsPerMeter(-2), Y = ForcePerLength.Zero, Z = ForcePerLength.Zero };
            load.DirectionVector2 = new ExcelLoadDirectionVector<ForcePerLength> { X = ForcePerLength.Zero, Y = ForcePerLength.Zero, Z = ForcePerLength.Zero };
            // A beam point load with neither coordinate definition nor position lies at mid-span.
            var moment = objects.OfType<ExcelStructuralPointMoment>().Single();
            (moment.CoordinateDefinition, moment.PositionX) = (null, null);
            var model = new ExcelModel(objects, new List<ExcelValidationResult>(), ExcelSystemOfUnits.Metric);
            var latest = new Version(2, 3, 0);

            var forExport = InScope(scope => scope.GetService<IExcelValidator>().ValidateForExport(model, latest, latest));
            // The export validation writes 0.5 into the moment object itself, so the import
            // validation below already sees the position filled in.
            Assert.Equal(0.5, moment.PositionX);
            var forImport = InScope(scope => scope.GetService<IExcelValidator>().ValidateForImport(model, latest, latest));

            foreach (var validated in new[] { forExport, forImport })
            {
                // Both directions report and drop the cross-section without material, and both
                // keep the load that falls to zero.
                Assert.Contains(Messages(validated), m => m.Contains("CS1") && m.Contains("'Material' must not be empty."));
                Assert.DoesNotContain(validated.Objects, o => o is ExcelStructuralCrossSection cs && cs.Name == "CS1");
                Assert.Contains(load, validated.Objects);
            }
        }

        [Fact]
        public void Every_enum_value_reads_back_from_the_text_it_is_written_as()
        {
            var locator = new ExcelEnumMapperTranslationLocator();
            var writer = new ExcelEnumToStringMapper(locator);
            var reader = new ExcelStringToEnumMapper(locator);
            // Every public enum of the models' assembly, so a newly added enum is covered without
            // changing the test.
            var enums = typeof(ExcelLoad).Assembly.GetTypes().Where(type => type.IsEnum && type.IsPublic);

            foreach (var type in enums)
                foreach (var value in Enum.GetValues(type))
                    Assert.Equal(value, reader.StringToEnum(type, writer.EnumToString(type, value)));

            Assert.Equal("Standard EN", writer.EnumToString(ExcelNationalCode.EC_Standard_EN));
            // The reader accepts texts other than the one written: "SI" reads as Metric and
            // lower-case "center" as Centre.
            Assert.Equal(ExcelSystemOfUnits.Metric, reader.StringToEnum<ExcelSystemOfUnits>("SI"));
            Assert.Equal(ExcelCurveAlignment.Centre, reader.StringToEnum<ExcelCurveAlignment>("center"));
            // With a nullable target, an unknown text gives null rather than throwing.
            Assert.Null(reader.StringToEnum<ExcelCurveAlignment?>("nowhere"));
            // A member whose name begins another's takes only its own texts.
            Assert.Equal(new[] { "Direction X" }, locator.GetTranslations("ExcelSurfaceDistribution_DirectionX"));
        }
    }
}
