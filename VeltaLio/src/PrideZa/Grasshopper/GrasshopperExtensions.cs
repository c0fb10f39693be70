/*
 * Registers enum entries as named integer values on a Grasshopper parameter; any parameter that is
 * not an integer parameter is left unchanged.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;

namespace PrideZa.Grasshopper
{
    internal static class GrasshopperExtensions
    {
        public static void AddNamedValuesFromEnum(this IGH_Param param, string[] values, int[] indexs)
        {
            // An empty index array means positions are used (0, 1, 2…); otherwise indexs must be
            // at least as long as values.
            var generateIndexs = indexs.Length > 0;
            if (param is Param_Integer paramInteger)
            {
                for (int i = 0; i < values.Length; i++)
                {
                    paramInteger.AddNamedValue(values[i], generateIndexs ? indexs[i] : i);
                }
            }
        }
    }
}
