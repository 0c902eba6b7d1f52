/*
 * Chooses whether a cell must equal a true value or merely contain one.
 */
namespace Alpha.ProcesoExcelSufijos.DA
{
    public enum MatcheoValoresVerdaderos
    {
        Exacto = 0,
        Contiene = 1
    }
}
