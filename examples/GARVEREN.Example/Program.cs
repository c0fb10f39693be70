// The library's caller: reads a workbook through the container, prints its objects per kind and the validation
// messages, and writes it back out in the version given. Then the plug-in's part: it exports a job of the
// steel-detailing stand-in to workbook bytes.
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

if (args.Length < 3)
{
    Console.WriteLine("usage: GARVEREN.Example <workbook.xlsx> <version, e.g. 1.0.5> <output.xlsx>");
    return 1;
}

var bootstrapper = new SimpleInjectorBootstrapper();
ExcelModel model;
using (var scope = (IDisposable)bootstrapper.CreateScope())
using (var input = File.OpenRead(args[0]))
{
    model = ((IServiceProvider)scope).GetService<IExcelImportService>().Import(input);
}

Console.WriteLine($"{args[0]}: version {model.OriginalVersion}, {model.SystemOfUnits} units");
foreach (var kind in model.Objects.GroupBy(o => o.GetType().Name.Replace("Excel", "")))
{
    Console.WriteLine($"  {kind.Key}: {kind.Count()} ({string.Join(", ", kind.Select(o => o.ObjectName).Take(8))})");
}
Console.WriteLine($"{model.ValidationErrors.Count} validation message(s)");
foreach (var error in model.ValidationErrors)
{
    Console.WriteLine($"  {error.Severity}: {error.ToString().Replace(Environment.NewLine, " ").Replace("\t", "")}");
}

using (var scope = (IDisposable)bootstrapper.CreateScope())
using (var output = File.Create(args[2]))
{
    var services = (IServiceProvider)scope;
    services.GetService<IEventService>().Subscribe<LogEvent>(e =>
    {
        if (e.Severity >= LogEvent.Level.Warn) Console.WriteLine($"  {e.Severity}: {e.Message}");
    });
    var result = services.GetService<IExcelExportService>().Export(output, model, Version.Parse(args[1]));
    Console.WriteLine(result.IsSuccess ? $"wrote {args[2]} as version {args[1]}" : $"export refused:{Environment.NewLine}{ExcelValidationResult.Format(result.ValidationResults)}");
    if (!result.IsSuccess) return 2;
}

var job = StandInJob.Create();
var mapping = new Dictionary<string, string> { { "Beam", "beam" }, { "Column", "column" }, { "HorizontalBrace", "roof bracing" }, { "VerticalBrace", "wall bracing" } };
var exported = new ExportService().ExportDataWithBytes(job, 2, 3, 0, mapping);
var jobWorkbook = Path.ChangeExtension(args[2], ".job.xlsx");
if (exported.Success) File.WriteAllBytes(jobWorkbook, exported.ExportData);
Console.WriteLine(exported.Success ? $"exported the stand-in job's {job.Members.Count} members to {jobWorkbook}" : "the stand-in job's export failed");
foreach (var error in exported.Errors) Console.WriteLine($"  {error}");
return exported.Success ? 0 : 3;
