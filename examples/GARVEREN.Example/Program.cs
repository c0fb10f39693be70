// The library's caller: reads a workbook through the container, prints its objects per kind and the validation
// messages, and writes it back out in the version given. Then the plug-in's part on jobs of the steel-detailing
// stand-in: import, compare, apply, export.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GARVEREN.Bootstrappers.SimpleInjector4;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Models;
using GARVEREN.Example;
using GARVEREN.Services;
using GARVEREN.Infrastructure.Events;
using GARVEREN.Infrastructure.Extensions;

// Needs the input workbook, the export version and the output path. The exit codes are 1 for bad
// usage, 2 for a refused export, 3 for a failed job export and 0 for success.
if (args.Length < 3)
{
    Console.WriteLine("usage: GARVEREN.Example <workbook.xlsx> <version, e.g. 1.0.5> <output.xlsx>");
    return 1;
}

var bootstrapper = new SimpleInjectorBootstrapper();
ExcelModel model;
// Each step takes its own scope from one bootstrapper; the model read here is still used after
// this scope is disposed.
using (var scope = (IDisposable)bootstrapper.CreateScope())
using (var input = File.OpenRead(args[0]))
{
    model = ((IServiceProvider)scope).GetService<IExcelImportService>().Import(input);
}

Console.WriteLine($"{args[0]}: version {model.OriginalVersion}, {model.SystemOfUnits} units");
// Groups objects by runtime type name with "Excel" removed, so a type named ExcelNode is listed as
// Node; at most eight names are shown per kind.
foreach (var kind in model.Objects.GroupBy(o => o.GetType().Name.Replace("Excel", "")))
{
    Console.WriteLine($"  {kind.Key}: {kind.Count()} ({string.Join(", ", kind.Select(o => o.ObjectName).Take(8))})");
}
Console.WriteLine($"{model.ValidationErrors.Count} validation message(s)");
foreach (var error in model.ValidationErrors)
{
    // Line breaks and tabs are flattened so each message prints on one line.
    Console.WriteLine($"  {error.Severity}: {error.ToString().Replace(Environment.NewLine, " ").Replace("\t", "")}");
}

using (var scope = (IDisposable)bootstrapper.CreateScope())
using (var output = File.Create(args[2]))
{
    var services = (IServiceProvider)scope;
    // Subscribed before exporting, so warnings and anything more severe raised during the export
    // are printed.
    services.GetService<IEventService>().Subscribe<LogEvent>(e =>
    {
        if (e.Severity >= LogEvent.Level.Warn) Console.WriteLine($"  {e.Severity}: {e.Message}");
    });
    // Version.Parse throws on a malformed version instead of yielding a failed result.
    var result = services.GetService<IExcelExportService>().Export(output, model, Version.Parse(args[1]));
    Console.WriteLine(result.IsSuccess ? $"wrote {args[2]} as version {args[1]}" : $"export refused:{Environment.NewLine}{ExcelValidationResult.Format(result.ValidationResults)}");
    // Returning inside the using blocks still disposes the output stream and the scope.
    if (!result.IsSuccess) return 2;
}

// The host's part on jobs of the stand-in: the workbook imported into an empty job as it is, then compared with another
// empty job, the comparison applied to that job and compared again, and that job exported.
StandInJob.SetUp();
var importService = new ImportService();
var importedJob = new DesignData.SDS2.Database.Job();
// Reads the workbook again by path, separately from the model imported above.
var imported = importService.ImportData(args[0], importedJob);
Console.WriteLine($"imported {importedJob.Members.Count} member(s) into an empty job{(imported.Success ? "" : ", with errors:")}");
foreach (var error in imported.Errors) Console.WriteLine($"  {error}");

var job = new DesignData.SDS2.Database.Job();
var gradeMapping = new List<GradeMatchingModel>();
var guidMapping = new Dictionary<string, string>();
// Runs twice: first to produce the rows to apply, then again to show the job after applying. Each
// run rereads args[0] and shares guidMapping and gradeMapping with the apply call.
List<ComparisonResultDetails> Compare()
{
    var rows = new CompareService().GetComparisonResult(1, args[0], job, new Dictionary<string, string>(), StandInJob.ImportedTypes, guidMapping, gradeMapping, 1, 1, 1, "Bolted", "Shear");
    Console.WriteLine($"compared the workbook with a job of {job.Members.Count} member(s):");
    foreach (var row in rows)
    {
        // Lists MODIFIED details once per detail kind, and prints them only when the member itself
        // is MODIFIED.
        var changes = row.MemberDetails.Where(d => d.Status == STATUS.MODIFIED).Select(d => d.SDS2Type).Distinct();
        Console.WriteLine($"  {row.MemberStatus} {row.MemberType} {row.PieceMark} {(row.MemberStatus == STATUS.MODIFIED ? string.Join(" ", changes) : "")}");
    }
    return rows;
}

// Compare() runs here, on the still-empty job, to supply the rows being applied.
var (applied, guids) = importService.ImportDataWithFilter(job, Compare(), new Dictionary<string, string>(), gradeMapping, new List<ComparisonResultDetails>(), job, guidMapping, 1, 1, 1, "Bolted", "Shear");
Console.WriteLine($"applied the comparison: {guids.Count} member(s) added{(applied.Success ? "" : ", with errors:")}");
foreach (var error in applied.Errors) Console.WriteLine($"  {error}");
Compare();

var exported = new ExportService().ExportDataWithBytes(job, 2, 3, 0, StandInJob.ExportedTypes);
var jobWorkbook = Path.ChangeExtension(args[2], ".job.xlsx");
// The job workbook goes beside the output, so out.xlsx gives out.job.xlsx; nothing is written when
// the export fails.
if (exported.Success) File.WriteAllBytes(jobWorkbook, exported.ExportData);
Console.WriteLine(exported.Success ? $"exported the job to {jobWorkbook}" : "the job's export failed");
foreach (var error in exported.Errors) Console.WriteLine($"  {error}");
return exported.Success ? 0 : 3;
