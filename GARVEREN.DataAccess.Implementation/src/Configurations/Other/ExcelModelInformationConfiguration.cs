/*
 * Maps ExcelModelInformation onto the "Model" worksheet of type Information. The constructor names
 * the sheet and sets its worksheet order and type. It then gives each property an order number
 * from the private Order enum, adding date formats, header texts and starting versions where
 * needed. The compatibility resolver is used once, during construction, to attach compatibilities
 * to NationalCode, and is not kept afterwards.
 */
using System;
using GARVEREN.DataAccess.Implementation.Configurations;
using GARVEREN.DataAccess.Implementation.Compatibility;
using GARVEREN.DataAccess.Models;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Infrastructure;

namespace GARVEREN.DataAccess.Implementation.Configurations.Other;

internal sealed class ExcelModelInformationConfiguration : ExcelObjectCommonConfiguration<ExcelModelInformation>
{
    public ExcelModelInformationConfiguration(IExcelObjectPropertyCompatibilityResolver compatibilityResolver)
    {
        HasWorksheetName("Model");
        HasWorksheetOrder(ExcelWorksheetEnum.ExcelModel);
        HasWorksheetType(ExcelWorksheetType.Information);

        // Each order number comes from the Order enum, not from where the call sits. For example,
        // NationalCode is configured last yet gets 16, ahead of Version at 17.
        Property(x => x.Description).HasOrder((int)Order.Description);
        Property(x => x.Discipline).HasOrder((int)Order.Discipline);
        Property(x => x.LevelOfDetail).HasOrder((int)Order.LevelOfDetail);
        Property(x => x.Status).HasOrder((int)Order.Status);
        Property(x => x.Owner).HasOrder((int)Order.Owner);
        Property(x => x.RevisionNumber).HasOrder((int)Order.RevisionNumber);
        // The pattern gives four-digit year, month and day, then hour on a 24-hour clock and
        // minutes, with no seconds. LastUpdate uses the same pattern.
        Property(x => x.Created).HasOrder((int)Order.Created).HasFormat("yyyy-MM-dd HH:mm");
        Property(x => x.LastUpdate).HasOrder((int)Order.LastUpdate).HasFormat("yyyy-MM-dd HH:mm");
        Property(x => x.SourceType).HasOrder((int)Order.SourceType);
        Property(x => x.SourceApplication).HasOrder((int)Order.SourceApplication);
        Property(x => x.SourceCompany).HasOrder((int)Order.SourceCompany);
        Property(x => x.GlobalCoordinateSystem).HasOrder((int)Order.GlobalCoordinateSystem);
        // The header text here differs from the property name. This property and the two ignored
        // lists below all take 1.0.5 as their starting version.
        Property(x => x.LocalCoordinateSystem).HasOrder((int)Order.LocalCoordinateSystem).HasHeader("LCS of cross-section").IsVersionedFrom(new Version(1, 0, 5));
        Property(x => x.SystemOfUnits).HasOrder((int)Order.ExcelSystemOfUnits);
        Property(x => x.Version).HasOrder((int)Order.Version).HasHeader("GARVEREN Version");

        Property(x => x.ModuleVersion).HasOrder((int)Order.ModuleVersion);
        Property(x => x.IgnoredObjects).HasOrder((int)Order.IgnoredObjects).IsVersionedFrom(new Version(1, 0, 5));
        Property(x => x.IgnoredGroups).HasOrder((int)Order.IgnoredGroups).IsVersionedFrom(new Version(1, 0, 5));

        // ResolveAll receives the model type and the property name taken through nameof, so a
        // rename keeps the lookup key in step. Its result becomes this property's compatibilities,
        // and the property starts at version 2.0.0.
        Property(x => x.NationalCode).HasOrder((int)Order.NationalCode)
            .HasCompatibilities(compatibilityResolver.ResolveAll(typeof(ExcelModelInformation), nameof(ExcelModelInformation.NationalCode)))
            .IsVersionedFrom(new Version(major: 2, minor: 0, build: 0));
    }

    /// <summary>
    /// Numbers run from 2 to 20 without gaps, and no member uses 1. They are plain positions, which
    /// is why the CA1027 hint to mark the enum as flags is suppressed.
    /// </summary>
    private enum Order
    {
        #pragma warning disable CA1027
        Description = 2,
        Discipline = 3,
        LevelOfDetail = 4,
        Status = 5,
        Owner = 6,
        RevisionNumber = 7,
        Created = 8,
        LastUpdate = 9,
        SourceType = 10,
        SourceApplication = 11,
        SourceCompany = 12,
        GlobalCoordinateSystem = 13,
        LocalCoordinateSystem = 14,
        ExcelSystemOfUnits = 15,
        NationalCode = 16,
        Version = 17,
        ModuleVersion = 18,
        IgnoredObjects = 19,
        IgnoredGroups = 20,
        #pragma warning restore CA1027
    }
}
