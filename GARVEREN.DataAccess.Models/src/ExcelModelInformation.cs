using GARVEREN.DataAccess.Models.Attributes;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Infrastructure;
using GARVEREN.DataAccess.Models.Interfaces;
using GARVEREN.Infrastructure;
using System;
using System.Diagnostics;
using System.Linq;

namespace GARVEREN.DataAccess.Models
{
    /// <summary>
    /// Holds specifications of the structural model.
    /// </summary>
    public sealed class ExcelModelInformation : ExcelObjectBase, IExcelInformationObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelModelInformation"/> class.
        /// </summary>
        public ExcelModelInformation()
        {
            // The module version is read from the file of the assembly that holds this type, so it
            // reports the data access library version, not the calling application's.
            var type = GetType();
            var info = FileVersionInfo.GetVersionInfo(type.Assembly.Location);
            // Falls back to "Unknown" when no version info is returned; note ProductVersion itself
            // may still be null or empty.
            this.ModuleVersion = info?.ProductVersion ?? "Unknown";
            // Defaults to the newest supported format version, assuming SupportedGarverenVersions is
            // ordered with the latest last; Last throws if that list is empty.
            this.Version = ExcelConstants.SupportedGarverenVersions.Last();
        }

        #region Implementation of IExcelInformationObject

        /// <summary>
        /// Gets or sets the description that the structural model represents.
        /// </summary>
        [Column(Header = "DESCRIPTION", PropertyName = nameof(Description))]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the discipline of the structural model in the format of AgAcs. Refer to the discipline IDM interface.
        /// </summary>
        [Column(Header = "DISCIPLINE", PropertyName = nameof(Discipline))]
        public string Discipline { get; set; }

        /// <summary>
        /// Gets or sets the level of detail of the structural model in the format of AgAcs. Refer to the discipline IDM interface.
        /// </summary>
        [Column(Header = "LOD", PropertyName = nameof(LevelOfDetail))]
        public string LevelOfDetail { get; set; }

        /// <summary>
        /// Gets or sets the status of model. A model is determined to be valid or not. In addition, it can be concluded
        /// whether a model is undergoing active development or whether it is mature.
        /// </summary>
        [Column(Header = "STATUS", PropertyName = nameof(Status))]
        public string Status { get; set; }

        /// <summary>
        /// Gets or sets the person within the BIM process that is responsible for changes.
        /// </summary>
        [Column(Header = "OWNER", PropertyName = nameof(Owner))]
        public string Owner { get; set; }

        #region Implementation of IExcelRevisionInformation

        /// <summary>
        /// Gets or sets the revision number.
        /// </summary>
        [Column(Header = "REVISION_NUMBER", PropertyName = nameof(RevisionNumber))]
        public string RevisionNumber { get; set; }

        /// <summary>
        /// Gets or sets the time the model was created.
        /// </summary>
        [Column(Header = "CREATED", PropertyName = nameof(Created))]
        public DateTime? Created { get; set; }

        /// <summary>
        /// Gets or sets the time a model change was last applied.
        /// </summary>
        [Column(Header = "LAST_UPDATE", PropertyName = nameof(LastUpdate))]
        public DateTime? LastUpdate { get; set; }

        #endregion

        /// <summary>
        /// Gets or sets the applications type that is used to exchange the structural model in the format of AgAcs.
        /// Refer to the source interface IDM.
        /// </summary>
        [Column(Header = "SOURCE_TYPE", PropertyName = nameof(SourceType))]
        public string SourceType { get; set; }

        /// <summary>
        /// Gets or sets the application that is used to create the exported model.
        /// </summary>
        [Column(Header = "SOURCE_APPLICATION", PropertyName = nameof(SourceApplication))]
        public string SourceApplication { get; set; }

        /// <summary>
        /// Gets or sets the company that is using the software to generate the exported model.
        /// </summary>
        [Column(Header = "SOURCE_COMPANY", PropertyName = nameof(SourceCompany))]
        public string SourceCompany { get; set; }

        /// <summary>
        /// Gets or sets the orientation data describes the coordinate system used for the exported data relative to the global coordinate system.
        /// </summary>
        /// <remarks>
        /// In Excel <c>this</c> information is reworked into the form of <see cref="ExcelGlobalCoordinateSystem"/>.
        /// </remarks>
        [Column(Header = "GLOBAL_ORIENTATION_DIRECTION_X", PropertyName = nameof(GlobalCoordinateSystem), IsMandatory = false)]
        [Column(Header = "GLOBAL_ORIENTATION_DIRECTION_Y", PropertyName = nameof(GlobalCoordinateSystem), IsMandatory = false)]
        [Column(Header = "GLOBAL_ORIENTATION_DIRECTION_Z", PropertyName = nameof(GlobalCoordinateSystem), IsMandatory = false)]
        [Column(Header = "UP_AXIS_X", PropertyName = nameof(GlobalCoordinateSystem))]
        [Column(Header = "UP_AXIS_Y", PropertyName = nameof(GlobalCoordinateSystem))]
        [Column(Header = "UP_AXIS_Z", PropertyName = nameof(GlobalCoordinateSystem))]
        public ExcelGlobalCoordinateSystem? GlobalCoordinateSystem { get; set; }

        /// <summary>
        /// Gets or sets the exported local coordinate system, in particular the gravity and height direction.
        /// </summary>
        [Column(Header = "GRAVITY", PropertyName = nameof(LocalCoordinateSystem))]
        [Column(Header = "HEIGHT", PropertyName = nameof(LocalCoordinateSystem))]
        public ExcelLocalCoordinateSystem? LocalCoordinateSystem { get; set; }

        /// <summary>
        /// Gets or sets the value of attribute systemOfUnits, in which the structural model data was exported.
        /// </summary>
        [Column(Header = "SYSTEM_OF_UNITS", PropertyName = nameof(SystemOfUnits))]
        public ExcelSystemOfUnits? SystemOfUnits { get; set; }

        /// <summary>
        /// Gets or sets the <c>StructuralAnalysisFormat</c> that the created <c>.garveren</c> file uses.
        /// </summary>
        [Column(Header = "VERSION", PropertyName = nameof(Version))]
        public Version Version { get; set; }

        /// <summary>
        /// Gets or sets the <c>module version</c> that the created <c>.garveren</c> file uses.
        /// </summary>
        [Column(Header = "MODULE_VERSION", PropertyName = nameof(ModuleVersion))]
        public string ModuleVersion { get; set; }

        /// <summary>
        /// Gets or sets the information on ignored objects.
        /// </summary>
        [Column(Header = "IGNORED_OBJECTS", PropertyName = nameof(IgnoredObjects))]
        public ExcelIgnoredObject?[] IgnoredObjects { get; set; }

        /// <summary>
        /// Gets or sets the information on ignored groups.
        /// </summary>
        [Column(Header = "IGNORED_GROUPS", PropertyName = nameof(IgnoredGroups))]
        public ExcelIgnoredGroups?[] IgnoredGroups { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the supported national code that was used for the <c>loads and load cases</c>.
        /// </summary>
        [Column(Header = "NATIONAL_CODE", PropertyName = nameof(NationalCode))]
        public ExcelNationalCode? NationalCode { get; set; }

        #endregion
    }
}
