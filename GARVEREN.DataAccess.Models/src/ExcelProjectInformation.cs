using System;
using GARVEREN.DataAccess.Models.Attributes;
using GARVEREN.DataAccess.Models.Interfaces;

namespace GARVEREN.DataAccess.Models
{
    /// <summary>
    /// Contains additional information about the whole project. All information is optional.
    /// </summary>
    public sealed class ExcelProjectInformation : ExcelObjectBase, IExcelInformationObject
    {
        #region Implementation of IExcelInformationObject

        /// <summary>
        /// Gets or sets the required description of the project.
        /// </summary>
        [Column(Header = "DESCRIPTION", PropertyName = nameof(Description))]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the required project number.
        /// </summary>
        [Column(Header = "PROJECT_NUMBER", PropertyName = nameof(ProjectNumber))]
        public string ProjectNumber { get; set; }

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

        /// <summary>
        /// Gets or sets the optional project type.
        /// </summary>
        [Column(Header = "PROJECT_TYPE", PropertyName = nameof(ProjectType))]
        public string ProjectType { get; set; }

        /// <summary>
        /// Gets or sets the optional project kind.
        /// </summary>
        [Column(Header = "PROJECT_KIND", PropertyName = nameof(ProjectKind))]
        public string ProjectKind { get; set; }

        /// <summary>
        /// Gets or sets the optional building type.
        /// </summary>
        [Column(Header = "BUILDING_TYPE", PropertyName = nameof(BuildingType))]
        public string BuildingType { get; set; }

        /// <summary>
        /// Gets or sets the optional status.
        /// </summary>
        [Column(Header = "STATUS", PropertyName = nameof(Status))]
        public string Status { get; set; }

        /// <summary>
        /// Gets or sets the optional location.
        /// </summary>
        [Column(Header = "LOCATION", PropertyName = nameof(Location))]
        public string Location { get; set; }

        #endregion
    }
}
