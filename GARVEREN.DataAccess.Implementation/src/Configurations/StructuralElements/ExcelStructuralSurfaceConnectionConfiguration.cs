/*
 * Describes how each property of ExcelStructuralSurfaceConnection is laid out, using the fluent
 * calls of the base configuration. Each property gets a position from the private Order enum and a
 * header, and some also get a reference target, a unit configuration, a number format or a
 * starting version. All of the setup runs in the constructor. The two types named in
 * HasDependencyOn are the same two types that the Member2D and Member2DRegion references point at.
 */
namespace GARVEREN.DataAccess.Implementation.Configurations.StructuralElements
{
  using System;
  using GARVEREN.DataAccess.Models.Attributes;
  using GARVEREN.DataAccess.Models.StructuralElements;

  #region

  using UnitsNet;

  #endregion

  internal sealed class ExcelStructuralSurfaceConnectionConfiguration :
    ExcelObjectCommonConfiguration<ExcelStructuralSurfaceConnection>
  {
    /// <summary>
    /// Shared by the five unit-configured subsoil stiffness columns. Read as a .NET custom numeric
    /// format, it keeps six decimals, so 0.0123456 becomes 0.012346.
    /// </summary>
    private const string unitFormat = "0.000000";

    public ExcelStructuralSurfaceConnectionConfiguration()
    {
      this.HasDependencyOn(typeof(ExcelStructuralSurfaceMember), typeof(ExcelStructuralSurfaceMemberRegion));

      this.Property(x => x.Member2D).HasOrder((int)Order.Member2D).HasHeader("2D Member").HasReferenceTo(
        typeof(ExcelStructuralSurfaceMember), ReferencesMode.Single, ';');

      this.Property(x => x.Member2DRegion).HasOrder((int)Order.Member2DRegion).HasHeader("2D Member Region")
        .HasReferenceTo(typeof(ExcelStructuralSurfaceMemberRegion), ReferencesMode.Single, ';');

      this.Property(x => x.SubsoilName).HasOrder((int)Order.SubsoilName).HasHeader("Subsoil");

      this.Property(x => x.SubsoilDescription).HasOrder((int)Order.SubsoilDescription).HasHeader("Description");

      // C1x, C1y and the stiffness all use the specific-weight unit helper. C2x and C2y below use
      // the force-per-length helper instead.
      this.Property(x => x.SubsoilC1X).HasOrder((int)Order.SubsoilC1X).HasHeader("C1x {unit}").HasUnitConfiguration(
        this.ConfigureSpecificWeightUnitWithMeganewtonsPerCubicMeterAndKilopoundsForcePerCubicFoot).HasFormat(
        unitFormat);

      this.Property(x => x.SubsoilC1Y).HasOrder((int)Order.SubsoilC1Y).HasHeader("C1y {unit}").HasUnitConfiguration(
        this.ConfigureSpecificWeightUnitWithMeganewtonsPerCubicMeterAndKilopoundsForcePerCubicFoot).HasFormat(
        unitFormat);

      // Unlike its neighbours, C1z Spring has no unit configuration and no format. The numeric C1z
      // value with a unit header is the separate SubsoilStiffness property.
      this.Property(x => x.SubsoilC1Z).HasOrder((int)Order.SubsoilC1Z).HasHeader("C1z Spring");

      this.Property(x => x.SubsoilStiffness).HasOrder((int)Order.SubsoilStiffness).HasHeader("C1z {unit}")
        .HasUnitConfiguration(
          this.ConfigureSpecificWeightUnitWithMeganewtonsPerCubicMeterAndKilopoundsForcePerCubicFoot).HasFormat(
          unitFormat);

      this.Property(x => x.SubsoilC2X).HasOrder((int)Order.SubsoilC2X).HasHeader("C2x {unit}").HasUnitConfiguration(
        this.ConfigureForcePerLengthUnitWithMeganewtonsPerMeterAndKilopoundsForcePerFoot).HasFormat(
        unitFormat);

      this.Property(x => x.SubsoilC2Y).HasOrder((int)Order.SubsoilC2Y).HasHeader("C2y {unit}").HasUnitConfiguration(
        this.ConfigureForcePerLengthUnitWithMeganewtonsPerMeterAndKilopoundsForcePerFoot).HasFormat(
        unitFormat);

      // Only ParentId is given a starting version, 1.0.6.
      this.Property(x => x.ParentId).HasOrder((int)Order.ParentId).HasHeader("Parent ID").IsVersionedFrom(
        new Version(1, 0, 6));
    }

    /// <summary>
    /// Values start at 2 and each later member adds one, so Member2DRegion is 3, SubsoilC1X is 6
    /// and ParentId is 12. No property here takes 0 or 1.
    /// </summary>
    private enum Order
    {
      Member2D = 2,

      Member2DRegion,

      SubsoilName,

      SubsoilDescription,

      SubsoilC1X,

      SubsoilC1Y,

      SubsoilC1Z,

      SubsoilStiffness,

      SubsoilC2X,

      SubsoilC2Y,

      ParentId
    }
  }
}
