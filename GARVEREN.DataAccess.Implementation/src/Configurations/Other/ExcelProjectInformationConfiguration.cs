/*
 * Maps ExcelProjectInformation onto the "Project" worksheet of type Information. It sets the sheet
 * name, worksheet order and type, then gives each property an order number from the private Order
 * enum, plus date formats and header texts.
 */
using System;
using GARVEREN.DataAccess.Implementation.Configurations;
using GARVEREN.DataAccess.Models;
using GARVEREN.DataAccess.Models.Infrastructure;

namespace GARVEREN.DataAccess.Implementation.Configurations.Other;

internal sealed class ExcelProjectInformationConfiguration : ExcelObjectCommonConfiguration<ExcelProjectInformation>
{
    public ExcelProjectInformationConfiguration()
    {
        HasWorksheetName("Project");
        HasWorksheetOrder(ExcelWorksheetEnum.ExcelProject);
        HasWorksheetType(ExcelWorksheetType.Information);

        Property(x => x.Description).HasOrder((int)Order.Description);
        // Two header texts are registered. "Project nr." is tied to version 1.0.7, and "Project
        // nr" has no version given.
        Property(x => x.ProjectNumber).HasOrder((int)Order.ProjectNumber).HasHeader("Project nr.", new Version(major: 1, minor: 0, build: 7)).HasHeader("Project nr");
        Property(x => x.Created).HasOrder((int)Order.Created).HasFormat("yyyy-MM-dd HH:mm");
        Property(x => x.LastUpdate).HasOrder((int)Order.LastUpdate).HasFormat("yyyy-MM-dd HH:mm");
        Property(x => x.ProjectType).HasOrder((int)Order.ProjectType);
        Property(x => x.ProjectKind).HasOrder((int)Order.ProjectKind);
        Property(x => x.BuildingType).HasOrder((int)Order.BuildingType);
        Property(x => x.Status).HasOrder((int)Order.Status);
        Property(x => x.Location).HasOrder((int)Order.Location);
    }

    /// <summary>
    /// Numbers run from 2 to 10 without gaps, in the same sequence as the calls above, and 1 is
    /// unused.
    /// </summary>
    private enum Order
    {
        #pragma warning disable CA1027
        Description = 2,
        ProjectNumber = 3,
        Created = 4,
        LastUpdate = 5,
        ProjectType = 6,
        ProjectKind = 7,
        BuildingType = 8,
        Status = 9,
        Location = 10,
        #pragma warning restore CA1027
    }
}
