/*
 * Holds one catalog row read from the database, with IdYDescripcion joining id and description as
 * "id - description".
 */
namespace Alpha.ProcesoExcelSufijos.DA
{
    public class CatalogoSintia
    {
        public string idcatalogo { get; set; }
        public string descripcion { get; set; }
        public string sufijoAA { get; set; }
        public string IdYDescripcion => idcatalogo + " - " + descripcion;
    }
}
