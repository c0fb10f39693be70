using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Subtypes.CrossSectionShape;
using UnitsNet;
using UnitsNet.Units;

namespace GARVEREN.DataAccess.Models.Libraries
{
    /// <summary>
    /// TORTETRA raw serialized type for structural cross sections.
    /// </summary>
    public sealed class ExcelStructuralCrossSection : ExcelObjectBase
    {
        /// <summary>
        /// Profile library ids that may be used as the Shape of a parametric cross section, where
        /// the section is described by Parameters rather than by a Profile label from a catalogue.
        /// The set covers single solid, built-up, rolled, cold-formed and haunched shapes. It is a
        /// static readonly array, so the field cannot be reassigned, but its elements can still be
        /// overwritten by any caller, and doing so changes the allowed set for the whole process.
        /// Ids that appear in neither this list nor the compound list are outside both parametric
        /// and compound use, so adding a new ExcelProfileLibraryId means deciding which list it
        /// belongs to. The order of the entries carries no meaning for a membership test.
        /// </summary>
        public static readonly ExcelProfileLibraryId[] AllowedProfileLibrariesForParametricCrossSections =
            new ExcelProfileLibraryId[]
            {
                ExcelProfileLibraryId.Circle,
                ExcelProfileLibraryId.Rectangle,
                ExcelProfileLibraryId.DoubleRectangle,
                ExcelProfileLibraryId.TripleRectangle,
                ExcelProfileLibraryId.RectangleWithPlates,
                ExcelProfileLibraryId.DoubleRectangleWithPlates,
                ExcelProfileLibraryId.ISection,
                ExcelProfileLibraryId.ISectionWithHaunch,
                ExcelProfileLibraryId.TSection,
                ExcelProfileLibraryId.CSection,
                ExcelProfileLibraryId.LSection,
                ExcelProfileLibraryId.LSectionOpposite,
                ExcelProfileLibraryId.USection,
                ExcelProfileLibraryId.Oval,
                ExcelProfileLibraryId.Pipe,
                ExcelProfileLibraryId.Polygon,
                ExcelProfileLibraryId.XSection,
                ExcelProfileLibraryId.ZSection,
                ExcelProfileLibraryId.Box,
                ExcelProfileLibraryId.DoubleBox,
                ExcelProfileLibraryId.IRolled,
                ExcelProfileLibraryId.IRolledAsymmetric,
                ExcelProfileLibraryId.Tube,
                ExcelProfileLibraryId.Angle,
                ExcelProfileLibraryId.Channel,
                ExcelProfileLibraryId.TTee,
                ExcelProfileLibraryId.ZZee,
                ExcelProfileLibraryId.ColdFormedChannel,
                ExcelProfileLibraryId.ColdFormedChannelWithLips,
                ExcelProfileLibraryId.ColdFormedZee,
                ExcelProfileLibraryId.Trapezoid,
                ExcelProfileLibraryId.ISectionWithHaunchAsymmetric,
                ExcelProfileLibraryId.TSectionWithHaunch,
            };

        /// <summary>
        /// Profile library ids allowed as the Shape of a compound cross section, which is assembled
        /// from two or more identical basic parts, for example a pair of angles set back to back or
        /// face to face, four angles, a pair of channels, or a pair of pipes. None of these ids
        /// appears in the parametric list, so any given id can pass at most one of the two checks.
        /// Like the parametric list, the array elements remain writable even though the field
        /// itself is readonly, so changing an element changes the allowed set for every caller in
        /// the process.
        /// </summary>
        public static readonly ExcelProfileLibraryId[] AllowedProfileLibrariesForCompoundCrossSections =
            new ExcelProfileLibraryId[]
            {
                ExcelProfileLibraryId.DoubleISection,
                ExcelProfileLibraryId.DoubleChannelFtf,
                ExcelProfileLibraryId.DoubleChannelBtb,
                ExcelProfileLibraryId.StarredAngle,
                ExcelProfileLibraryId.DoubleAngleBtb,
                ExcelProfileLibraryId.DoubleAngleFtf,
                ExcelProfileLibraryId.DoubleAngleBtbLl,
                ExcelProfileLibraryId.DoubleAngleFtfLl,
                ExcelProfileLibraryId.FourAngleBtb,
                ExcelProfileLibraryId.FourAngleFtf,
                ExcelProfileLibraryId.FourAngleI,
                ExcelProfileLibraryId.DoublePipe,
            };

        /// <summary>
        /// Gets or sets the material.
        /// </summary>
        public string Material { get; set; }

        /// <summary>
        /// Gets or sets the type of cross section.
        /// </summary>
        public ExcelCrossSectionType? CrossSectionType { get; set; }

        /// <summary>
        /// Gets or sets the profile library type.
        /// Defines the use of <see cref="Parameters"/> and <see cref="Profile"/>.
        /// </summary>
        public ExcelProfileLibraryId? Shape { get; set; }

        /// <summary>
        /// Gets or sets the parameters of the profile.
        /// Defined for certain profiles identifed from <see cref="Shape"/>.
        /// </summary>
        public Length[] Parameters { get; set; }

        /// <summary>
        /// Gets or sets the profile label.
        /// Used when <see cref="Shape"/> is set to a profile from a library.
        /// </summary>
        public string Profile { get; set; }

        /// <summary>
        /// Gets or sets the code of the cross section's shape.
        /// </summary>
        public int? FormCode { get; set; }

        /// <summary>
        /// Gets or sets the description id.
        /// </summary>
        public int? DescriptionId { get; set; }
        /// <summary>
        /// Gets or sets the 'A' cross-sectional property.
        /// </summary>
        public Area? CrossSectionalPropertiesA { get; set; }

        /// <summary>
        /// Gets or sets the 'Iy' cross-sectional property.
        /// </summary>
        public AreaMomentOfInertia? CrossSectionalPropertiesIy { get; set; }

        /// <summary>
        /// Gets or sets the 'Iz' cross-sectional property.
        /// </summary>
        public AreaMomentOfInertia? CrossSectionalPropertiesIz { get; set; }

        /// <summary>
        /// Gets or sets the 'It' cross-sectional property.
        /// </summary>
        public AreaMomentOfInertia? CrossSectionalPropertiesIt { get; set; }

        /// <summary>
        /// Gets or sets the 'Iw' cross-sectional property.
        /// </summary>
        public WarpingMomentOfInertia? CrossSectionalPropertiesIw { get; set; }

        /// <summary>
        /// Gets or sets the 'Wply' cross-sectional property.
        /// </summary>
        public Volume? CrossSectionalPropertiesWply { get; set; }

        /// <summary>
        /// Gets or sets the 'Wplz' cross-sectional property.
        /// </summary>
        public Volume? CrossSectionalPropertiesWplz { get; set; }

        /// <summary>
        /// Gets or sets the shape definition.
        /// </summary>
        public ExcelCompositeShapeDef Definition { get; set; }
    }
}
