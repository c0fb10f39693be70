using System.Diagnostics.CodeAnalysis;

namespace GARVEREN.DataAccess.Models
{
    /// <summary>
    /// This class is needed for Windsor Castle to create a bootstrap instance to check
    /// for all installers in this current assembly.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal sealed class BootstrapMarker
    {
        #region Constructors
        /// <summary>
        /// The constructor is kept public for the container to create the instance; the class
        /// carries no state.
        /// </summary>
        public BootstrapMarker()
        {
        }
        #endregion
    }
}
