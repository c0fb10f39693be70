/*
 * Describes how the properties of ExcelStructuralSurfaceMemberRegion are laid out, in the
 * constructor, with order values from the private Order enum, headers, references, unit
 * configurations and formats. The three types in HasDependencyOn are the targets of its material,
 * surface member and node references.
 */
namespace GARVEREN.DataAccess.Implementation.Configurations.StructuralElements
{
  using System;
  using GARVEREN.DataAccess.Models.Attributes;
  using GARVEREN.DataAccess.Models.Enums;
  using GARVEREN.DataAccess.Models.Libraries;
  using GARVEREN.DataAccess.Models.StructuralElements;
  using GARVEREN.DataAccess.Models.Subtypes;

  using UnitsNet;

  internal sealed class ExcelStructuralSurfaceMemberRegionConfiguration :
    ExcelObjectCommonConfiguration<ExcelStructuralSurfaceMemberRegion>
  {
    public ExcelStructuralSurfaceMemberRegionConfiguration()
    {
      this.HasDependencyOn(typeof(ExcelStructuralSurfaceMember), typeof(ExcelStructuralMaterial), typeof(ExcelStructuralPointConnection));

      this.Property(x => x.Material).HasOrder((int)Order.Material).HasReferenceTo(typeof(ExcelStructuralMaterial),
        ReferencesMode.Single, ';');

      // Thickness and EccentricityEz both use the millimetre-and-inch length helper with format
      // "0". Read as a .NET custom numeric format, a value of 12.6 is written as 13.
      this.Property(x => x.Thickness).HasOrder((int)Order.Thickness).HasHeader("Thickness {unit}")
        .HasUnitConfiguration(this.ConfigureLengthUnitWithMillimetersAndInches).HasFormat(
          "0");

      this.Property(x => x.Alignment).HasOrder((int)Order.Alignment).HasHeader("System plane at");

      this.Property(x => x.Member2D).HasOrder((int)Order.Member2D).HasHeader("2D Member").HasReferenceTo(
        typeof(ExcelStructuralSurfaceMember), ReferencesMode.Single, ';');

      // Nodes is the only multiple reference here. Material and Member2D are single references.
      this.Property(x => x.Nodes).HasOrder((int)Order.Nodes)
        .HasReferenceTo(typeof(ExcelStructuralPointConnection), ReferencesMode.Multiple, ';');

      this.Property(x => x.EdgeShapes).HasOrder((int)Order.EdgeShapes).HasHeader("Edges").ShouldBeReadAs(
        typeof(string));

      // Area and ParentId both carry a starting version of 1.0.6.
      this.Property(x => x.Area).HasOrder((int)Order.Area).HasHeader("Area {unit}").HasUnitConfiguration(
        this.ConfigureAreaUnitWithSquareMetersAndSquareFeet)
        .HasFormat("0.000").IsVersionedFrom(new Version(1, 0, 6));

      this.Property(x => x.EccentricityEz).HasOrder((int)Order.EccentricityEz).HasHeader("Eccentricity ez {unit}")
        .HasUnitConfiguration(this.ConfigureLengthUnitWithMillimetersAndInches).HasFormat(
          "0");

      this.Property(x => x.ParentId).HasOrder((int)Order.ParentId).HasHeader("Parent ID").IsVersionedFrom(
        new Version(1, 0, 6));
    }

    /// <summary>
    /// Values start at 2 and rise by one, so Member2D is 5, EccentricityEz is 8 and Area is 9. This
    /// puts Area after the eccentricity even though the constructor registers Area first.
    /// </summary>
    private enum Order
    {
      Material = 2,

      Thickness,

      Alignment,

      Member2D,

      Nodes,

      EdgeShapes,

      EccentricityEz,

      Area,

      ParentId
    }
  }
}
