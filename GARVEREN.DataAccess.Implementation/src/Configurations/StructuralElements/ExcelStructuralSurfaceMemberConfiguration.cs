/*
 * Describes how the properties of ExcelStructuralSurfaceMember are laid out, all inside the
 * constructor. Each property gets a position from the private Order enum. Where needed it also
 * gets a header, a reference to material or point-connection rows, a unit configuration with a
 * number format, or a version from which it applies. Two headers are given twice, once tied to a
 * Version. Three nested thickness points are declared as references without an order. The
 * point-connection and material types named in HasDependencyOn are exactly the types that the
 * reference properties target.
 */
namespace GARVEREN.DataAccess.Implementation.Configurations.StructuralElements
{
  using System;
  using GARVEREN.DataAccess.Models.Attributes;
  using GARVEREN.DataAccess.Models.Enums;
  using GARVEREN.DataAccess.Models.Libraries;
  using GARVEREN.DataAccess.Models.StructuralElements;
  using GARVEREN.DataAccess.Models.Subtypes;

  #region

  using UnitsNet;

  #endregion

  internal sealed class ExcelStructuralSurfaceMemberConfiguration :
    ExcelObjectCommonConfiguration<ExcelStructuralSurfaceMember>
  {
    public ExcelStructuralSurfaceMemberConfiguration()
    {
      this.HasDependencyOn(typeof(ExcelStructuralPointConnection), typeof(ExcelStructuralMaterial));

      // Material is a single reference to material rows. ';' is passed as the character argument,
      // the same as on every reference in these configurations.
      this.Property(x => x.Material).HasOrder((int)Order.Material).HasReferenceTo(typeof(ExcelStructuralMaterial),
        ReferencesMode.Single, ';');

      this.Property(x => x.Type).HasOrder((int)Order.Type);

      this.Property(x => x.ThicknessType).HasOrder((int)Order.ThicknessType).HasHeader("Thickness type");

      // Thickness uses an inline unit configuration typed on ExcelMemberThickness, with "[mm]" and
      // "[in]" as unit headers, instead of a shared helper. It is also read as a string rather
      // than as its own type.
      this.Property(x => x.Thickness).HasOrder((int)Order.Thickness).HasHeader("Thickness {unit}")
        .HasUnitConfiguration(
          (ExcelObjectUnitPropertyConfiguration<ExcelMemberThickness> unitConfig) => { unitConfig.HasUnitHeader("[mm]", "[in]"); })
        .ShouldBeReadAs(typeof(string));

      // The three nested thickness points share the header "Thickness" and get no order. Import
      // and export are both switched off for them, yet each still declares a single reference to
      // point-connection rows.
      this.Property(x => x.Thickness.PointFirst).HasHeader("Thickness").ShouldImport(false).ShouldExport(false)
        .HasReferenceTo(typeof(ExcelStructuralPointConnection), ReferencesMode.Single, ';');

      this.Property(x => x.Thickness.PointSecond).HasHeader("Thickness").ShouldImport(false).ShouldExport(false)
        .HasReferenceTo(typeof(ExcelStructuralPointConnection), ReferencesMode.Single, ';');

      this.Property(x => x.Thickness.PointThird).HasHeader("Thickness").ShouldImport(false).ShouldExport(false)
        .HasReferenceTo(typeof(ExcelStructuralPointConnection), ReferencesMode.Single, ';');

      this.Property(x => x.Alignment).HasOrder((int)Order.Alignment).HasHeader("System plane at");

      // Nodes and InternalNodes use ReferencesMode.Multiple, whereas the material and
      // thickness-point references use Single.
      this.Property(x => x.Nodes).HasOrder((int)Order.Nodes)
        .HasReferenceTo(typeof(ExcelStructuralPointConnection), ReferencesMode.Multiple, ';');

      this.Property(x => x.InternalNodes).HasOrder((int)Order.InternalNodes)
        .HasReferenceTo(typeof(ExcelStructuralPointConnection), ReferencesMode.Multiple, ';');

      // Edge shapes are read as a string, the same as Thickness.
      this.Property(x => x.EdgeShapes).HasOrder((int)Order.EdgeShapes).HasHeader("Edges").ShouldBeReadAs(
        typeof(string));

      // Area and the structural eccentricity carry a starting version of 1.0.6, while ParentId
      // carries 1.0.5.
      this.Property(x => x.Area).HasOrder((int)Order.Area).HasHeader("Area {unit}").HasUnitConfiguration(
        this.ConfigureAreaUnitWithSquareMetersAndSquareFeet).HasFormat("0.000").IsVersionedFrom(
        new Version(1, 0, 6));

      this.Property(x => x.Layer).HasOrder((int)Order.Layer);

      this.Property(x => x.LCSAdjustmentLCS).HasOrder((int)Order.LCSAdjustmentLCS).HasHeader("LCS Type");

      // The three LCS coordinates use the metre-and-foot length helper with three decimals. The
      // eccentricities below use the millimetre-and-inch helper with format "0".
      this.Property(x => x.LCSAdjustmentX).HasOrder((int)Order.LCSAdjustmentX).HasHeader("Coordinate X {unit}")
        .HasUnitConfiguration(this.ConfigureLengthUnitWithMetersAndFeet).HasFormat("0.000");

      this.Property(x => x.LCSAdjustmentY).HasOrder((int)Order.LCSAdjustmentY).HasHeader("Coordinate Y {unit}")
        .HasUnitConfiguration(this.ConfigureLengthUnitWithMetersAndFeet).HasFormat("0.000");

      this.Property(x => x.LCSAdjustmentZ).HasOrder((int)Order.LCSAdjustmentZ).HasHeader("Coordinate Z {unit}")
        .HasUnitConfiguration(this.ConfigureLengthUnitWithMetersAndFeet).HasFormat("0.000");

      this.Property(x => x.LCSAdjustmentRotation).HasOrder((int)Order.LCSAdjustmentRotation)
        .HasHeader("LCS Rotation {unit}").HasUnitConfiguration(this.ConfigureAngleUnitWithDegrees).HasFormat(
          "0.00");

      // Two headers are given: one passed with Version 1.0.5 and one plain. Behaviour below does
      // the same with Version 1.0.0.
      this.Property(x => x.AnalysisEccentricityZ).HasOrder((int)Order.AnalysisEccentricityZ)
        .HasHeader("Eccentricity ez {unit}", new Version(1, 0, 5))
        .HasHeader("Analysis Z Eccentricity {unit}").HasUnitConfiguration(this.ConfigureLengthUnitWithMillimetersAndInches).HasFormat(
          "0");

      this.Property(x => x.StructuralEccentricityZ).HasOrder((int)Order.StructuralEccentricityZ).HasHeader(
        "Structural Z Eccentricity {unit}").HasUnitConfiguration(this.ConfigureLengthUnitWithMillimetersAndInches).HasFormat("0")
        .IsVersionedFrom(new Version(1, 0, 6));

      this.Property(x => x.Shape).HasOrder((int)Order.Shape);

      this.Property(x => x.Behaviour).HasOrder((int)Order.Behaviour).HasHeader(
        "Behaviour in analysis", new Version(1, 0, 0)).HasHeader("Behavior in analysis");

      this.Property(x => x.Color).HasOrder((int)Order.Color);

      this.Property(x => x.ParentId).HasOrder((int)Order.ParentId).HasHeader("Parent ID").IsVersionedFrom(
        new Version(1, 0, 5));
    }

    /// <summary>
    /// Values start at 2 and rise by one, so Thickness is 5, Area 10 and ParentId 22.
    /// StructuralEccentricityZ is 17 and AnalysisEccentricityZ is 18. That is the reverse of the
    /// order in which the constructor registers them, so the numbers passed to HasOrder follow this
    /// enum, not the call order.
    /// </summary>
    private enum Order
    {
      Material = 2,

      Type,

      ThicknessType,

      Thickness,

      Alignment,

      Nodes,

      InternalNodes,

      EdgeShapes,

      Area,

      Layer,

      LCSAdjustmentLCS,

      LCSAdjustmentX,

      LCSAdjustmentY,

      LCSAdjustmentZ,

      LCSAdjustmentRotation,

      StructuralEccentricityZ,

      AnalysisEccentricityZ,

      Shape,

      Behaviour,

      Color,

      ParentId
    }
  }
}
