/*
 * Carries one suffix row from the ObtenerSufijos procedure, or added by SelectSufijos.
 */
namespace Alpha.ProcesoExcelSufijos.DA
{
    public class Sufijo
    {
        public string SIM { get; set; }
        public string SUFIJO { get; set; }
        public string NORMA { get; set; }
        public string DETALLE { get; set; }
    }
}
