/*
 * Holds one result row: a member name, a section position and its index, and six unitless double
 * values.
 */
namespace GARVEREN.Services;

public class ResultInternalForce1D
{
    public string Member { get; set; } = string.Empty;
    public double AtSection { get; set; }
    public int Index { get; set; }
    public double N { get; set; }
    public double Vy { get; set; }
    public double Vz { get; set; }
    public double Mx { get; set; }
    public double My { get; set; }
    public double Mz { get; set; }
}
