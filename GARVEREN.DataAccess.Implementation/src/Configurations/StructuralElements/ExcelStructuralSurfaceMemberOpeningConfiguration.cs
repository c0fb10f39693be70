/*
 * Describes how the properties of ExcelStructuralSurfaceMemberOpening are laid out, in the
 * constructor. They are a single reference to the owning surface member, multiple references to
 * point-connection rows for the outline nodes, edge shapes read as a string, and an area with a
 * unit and a format. The two types in HasDependencyOn match the two reference targets.
 */
namespace GARVEREN.DataAccess.Implementation.Configurations.StructuralElements
{
  using System;
  using GARVEREN.DataAccess.Models.Attributes;
  using GARVEREN.DataAccess.Models.StructuralElements;
  using GARVEREN.DataAccess.Models.Subtypes;

  #region

  using UnitsNet;

  #endregion

  internal sealed class ExcelStructuralSurfaceMemberOpeningConfiguration :
    ExcelObjectCommonConfiguration<ExcelStructuralSurfaceMemberOpening>
  {
    public ExcelStructuralSurfaceMemberOpeningConfiguration()
    {
      this.HasDependencyOn(typeof(ExcelStructuralSurfaceMember), typeof(ExcelStructuralPointConnection));

      this.Property(x => x.Member2D).HasOrder((int)Order.Member2D).HasHeader("2D Member").HasReferenceTo(
        typeof(ExcelStructuralSurfaceMember), ReferencesMode.Single, ';');

      this.Property(x => x.Nodes).HasOrder((int)Order.Nodes)
        .HasReferenceTo(typeof(ExcelStructuralPointConnection), ReferencesMode.Multiple, ';');

      this.Property(x => x.EdgeShapes).HasOrder((int)Order.EdgeShapes).HasHeader("Edges").ShouldBeReadAs(
        typeof(string));

      // Area and ParentId both carry a starting version of 1.0.6.
      this.Property(x => x.Area).HasOrder((int)Order.Area).HasHeader("Area {unit}").HasUnitConfiguration(
        this.ConfigureAreaUnitWithSquareMetersAndSquareFeet)
        .HasFormat("0.000").IsVersionedFrom(new Version(1, 0, 6));

      this.Property(x => x.ParentId).HasOrder((int)Order.ParentId).HasHeader("Parent ID").IsVersionedFrom(
        new Version(1, 0, 6));
    }

    /// <summary>
    /// Member2D is 2, Nodes 3, EdgeShapes 4, Area 5 and ParentId 6.
    /// </summary>
    private enum Order
    {
      Member2D = 2,

      Nodes,

      EdgeShapes,

      Area,

      ParentId
    }
  }
}
