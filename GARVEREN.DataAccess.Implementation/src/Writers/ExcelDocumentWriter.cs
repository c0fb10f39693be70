/*
 * Writes a set of module objects into an Excel workbook, one worksheet per distinct runtime type.
 * Write checks its inputs and builds a queue of the types that are marked for export and whose
 * version range contains the target version, sorted by WorksheetOrder. It then opens the wrapper
 * on the stream, writes each queued type with the repository's writer for that type's worksheet
 * type, and saves. When there are no objects or no eligible types it returns before opening the
 * stream, so nothing is written to it. The single wrapper is shared across all sheets, and each
 * sheet is created on it just before its writer runs.
 */
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Excel;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Interfaces;
using GARVEREN.Infrastructure;
using GARVEREN.Infrastructure.Events;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace GARVEREN.DataAccess.Implementation.Writers
{
	internal sealed class ExcelDocumentWriter : IExcelDocumentWriter
	{
		private readonly IEventService eventService;
		private readonly IExcelWrapper wrapper;
		private readonly IExcelWorksheetWriterRepository writerRepository;
		private readonly IExcelObjectConfigurator objectConfigurator;

		public ExcelDocumentWriter(IExcelWorksheetWriterRepository writerRepository, IExcelWrapper wrapper, IExcelObjectConfigurator objectConfigurator, IEventService eventService)
		{
			this.writerRepository = Guard.IsNotNull(writerRepository, nameof(writerRepository));
			this.wrapper = Guard.IsNotNull(wrapper, nameof(wrapper));
			this.objectConfigurator = Guard.IsNotNull(objectConfigurator, nameof(objectConfigurator));
			this.eventService = Guard.IsNotNull(eventService, nameof(eventService));
		}

		public void Write(Stream stream, IEnumerable<IExcelModuleObject> objects, ExcelSystemOfUnits units, Version sourceVersion, Version targetVersion)
		{
			Guard.IsWritable(stream, nameof(stream));
			Guard.IsNotNull(objects, nameof(objects));
			Guard.IsDefined(units, nameof(units));
			Guard.IsNotNull(sourceVersion, nameof(sourceVersion));
			Guard.IsNotNull(targetVersion, nameof(targetVersion));

			this.eventService.Publish(LogEvent.Trace($"START ExcelDocumentWriter.Write(Stream, IEnumerable<IExcelModuleObject>, {units}, {sourceVersion}, {targetVersion})"));

			// Materialises the sequence once so that it is not enumerated again for every queued
			// type; an existing array is reused as is.
			var objectsToWrite = objects as IExcelModuleObject[] ?? objects.ToArray();

			if (!objectsToWrite.Any())
			{
				this.eventService.Publish(LogEvent.Info("No objects to write."));
				return;
			}

			// Checked again because every type can be filtered out even when objects exist.
			var queue = this.CreateQueue(objectsToWrite, targetVersion);
			if (queue.Count == 0)
			{
				this.eventService.Publish(LogEvent.Info("No objects to write."));
				return;
			}

			// The order is: open the stream, create and fill each sheet, then save once after all
			// sheets are done.
			this.wrapper.Open(stream);

			while (queue.Count > 0)
			{
				var objectType = queue.Dequeue();

				this.Write(objectsToWrite, this.objectConfigurator.GetConfiguration(objectType), units, sourceVersion, targetVersion);
			}

			this.wrapper.Save();

			this.eventService.Publish(LogEvent.Trace($"END ExcelDocumentWriter.Write(Stream, IEnumerable<IExcelModuleObject>, {units}, {sourceVersion}, {targetVersion})"));
		}

		private void Write(IEnumerable<IExcelModuleObject> objects, IExcelObjectConfiguration config, ExcelSystemOfUnits units, Version sourceVersion, Version targetVersion)
		{
			// The worksheet writer works on the wrapper's current sheet, so the sheet must be
			// created first.
			this.wrapper.CreateWorksheet(config.Worksheet);

			// Only objects of exactly this type are written, so each object lands on its own type's
			// sheet once.
			var objectsToWrite = objects.Where(obj => obj.GetType() == config.ConfiguredType).ToArray();
			var worksheetWriter = this.writerRepository.Get(config.WorksheetType);

			this.eventService.Publish(LogEvent.Info($"Writing {objectsToWrite.Length} {config.ConfiguredType.Name} object(s) from {sourceVersion} to sheet '{config.Worksheet}' as {targetVersion}"));

			worksheetWriter.Write(this.wrapper, config.ConfiguredType, objectsToWrite, units, sourceVersion, targetVersion);
		}

		private Queue<Type> CreateQueue(IEnumerable<IExcelModuleObject> objects, Version targetVersion)
		{
			this.eventService.Publish(LogEvent.Debug($"Creating queue of types to write for version {targetVersion}"));

			// Types are compared exactly, so a subclass gets its own configuration and its own
			// sheet.
			var objectTypes = objects.Select(obj => obj.GetType()).Distinct().ToArray();
			var orderedTypes = new List<(Type Type, int WorksheetOrder)>();

			foreach (var objectType in objectTypes)
			{
				var config = this.objectConfigurator.GetConfiguration(objectType);

				if (!config.Export)
				{
					this.eventService.Publish(LogEvent.Debug($"{config.ConfiguredType.Name} is not configured for export, skipping..."));
				}
				else if (!(config.MinimumVersion <= targetVersion && targetVersion <= config.MaximumVersion))
				{
					this.eventService.Publish(LogEvent.Debug($"{config.ConfiguredType.Name} is not compatible with {targetVersion}, skipping... ({config.MinimumVersion}-{config.MaximumVersion})"));
				}
				else
				{
					orderedTypes.Add((objectType, config.WorksheetOrder));
				}
			}

			// OrderBy is stable, so types with equal WorksheetOrder keep the order in which they
			// first appeared among the input objects.
			return new Queue<Type>(orderedTypes.OrderBy(tuple => tuple.WorksheetOrder).Select(tuple => tuple.Type));
		}
	}
}
