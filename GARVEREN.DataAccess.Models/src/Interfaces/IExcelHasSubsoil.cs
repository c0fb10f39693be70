/*
 * Subsoil name, description and stiffness values held as nullable UnitsNet quantities. The
 * exception is SubsoilC1Z, which is a plain string and so carries no unit.
 */
using UnitsNet;

namespace GARVEREN.DataAccess.Models.Interfaces
{
    public interface IExcelHasSubsoil
    {
        string SubsoilName { get; set; }

        string SubsoilDescription { get; set; }

        SpecificWeight? SubsoilC1X { get; set; }

        SpecificWeight? SubsoilC1Y { get; set; }

        string SubsoilC1Z { get; set; }

        SpecificWeight? SubsoilStiffness { get; set; }

        ForcePerLength? SubsoilC2X { get; set; }

        ForcePerLength? SubsoilC2Y { get; set; }
    }
}
