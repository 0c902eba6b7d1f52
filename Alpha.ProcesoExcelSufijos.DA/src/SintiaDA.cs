/*
 * Reads and writes catalog, article and NCM data through a shared ContextoDb, so every statement
 * joins that context's transaction and persists only when the caller runs GuardarCambios.
 * ValidarNcm normalizes an entered NCM in several accepted lengths into dotted form and confirms
 * it against the ncm table. SelectSufijos loads suffixes from a stored procedure and adds a "00"
 * entry per four-letter group.
 */
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Alpha.ProcesoExcelSufijos.DA
{
    public class SintiaDA
    {
        private readonly ContextoDb db;

        public SintiaDA(ContextoDb db)
        {
            this.db = db ?? throw new ArgumentNullException(nameof(db));
        }

        public List<CatalogoSintia> SelectCatalogos()
        {
            return db.Query<CatalogoSintia>("SELECT * FROM catalogo").ToList();
        }

        public void InsertSufijoEnArticuloCatalogo(string Catalogo, string NroArticulo, string Ncm, string Sufijos)
        {
            // Upsert keyed by catalog and article: an existing row gets its ncm and Sufijos
            // overwritten, otherwise a new row is inserted.
            db.Execute(@"IF EXISTS (SELECT * FROM catarticulos WHERE IdCatalogo=@Catalogo AND IDARTICULO=@NroArticulo) BEGIN
                UPDATE catarticulos SET ncm=@Ncm,Sufijos = @Sufijos WHERE IdCatalogo = @Catalogo AND IDARTICULO = @NroArticulo END ELSE
                BEGIN INSERT catarticulos(IdCatalogo, IDARTICULO,ncm, Sufijos) VALUES(@Catalogo, @NroArticulo,@Ncm, @Sufijos) END", 
                new { Catalogo, NroArticulo, Ncm, Sufijos });
        }

        public List<Sufijo> SelectSufijos(string Posicion)
        {
            List<Sufijo> result = db.Query<Sufijo>("ObtenerSufijos", new { Posicion }, commandType: CommandType.StoredProcedure).ToList();
            // GroupBy reads the whole list before yielding its first group, so adding to result
            // inside the loop does not disturb the enumeration; codes AB01 and AB02 produce one
            // extra AB00 entry.
            foreach (var otros in result.Where(s => s.SUFIJO.Length == 4).GroupBy(s => s.SUFIJO.Substring(0, 2)))
            {
                result.Add(new Sufijo { SUFIJO = otros.Key + "00", DETALLE = "NINGUNO" });
            }
            return result;
        }

        private bool ExisteNcm(string Ncm)
        {
            // Yields true when a row with exactly this dotted position exists.
            return db.QueryFirst<bool>("SELECT CASE WHEN EXISTS (SELECT * FROM ncm WHERE POSICION_ARANCELARIA=@Ncm) THEN 1 ELSE 0 END", new { Ncm });
        }

        private bool ValidarNcmDb(string parte1, string parte2, out string ncmCompleto)
        {
            // When no row matches, ncmCompleto falls back to parte1 + "." + parte2 and the method
            // returns false.
            string NcmObtenido = db.QueryFirstOrDefault<string>("SELECT POSICION_ARANCELARIA FROM ncm WHERE [001]=@parte1 AND [002]=@parte2", new { parte1, parte2 });
            ncmCompleto = string.IsNullOrWhiteSpace(NcmObtenido) ? parte1 + "." + parte2 : NcmObtenido;
            return !string.IsNullOrWhiteSpace(NcmObtenido);
        }

        /// <summary>
        /// ncmCompleto stays null for null input, unsupported lengths and failed character checks
        /// in the 11 and 14 cases; otherwise it holds the normalized form even when validation
        /// fails.
        /// </summary>
        public bool ValidarNcm(string ncm, out string ncmCompleto)
        {
            ncmCompleto = null;
            if (ncm is null)
            {
                return false;
            }
            // Commas count as dots, so "8471,30,12,345" is treated like "8471.30.12.345".
            ncm = ncm.Replace(",", ".");
            switch (ncm.Length)
            {
                // Eleven digits such as "84713012345" split into "8471.30.12" and "345", and the
                // database supplies the full position.
                case 11:
                    if (ncm.Any(c => !char.IsDigit(c)))
                    {
                        return false;
                    }
                    else
                    {
                        string parte1 = ncm.Substring(0, 4) + "." + ncm.Substring(4, 2) + "." + ncm.Substring(6, 2);
                        string parte2 = ncm.Substring(8, 3);
                        return ValidarNcmDb(parte1, parte2, out ncmCompleto);
                    }
                // Only the first ten characters must be digits; the last four, from index 8, are
                // copied as given, so "847130120000" becomes "8471.30.12.0000".
                case 12:
                    if (ncm.Substring(0, 10).Any(c => !char.IsDigit(c)))
                    {
                        return false;
                    }
                    else
                    {
                        ncmCompleto = ncm.Substring(0, 4) + "." + ncm.Substring(4, 2) + "." + ncm.Substring(6, 2) + "." + ncm.Substring(8, 4);
                        return ExisteNcm(ncmCompleto);
                    }
                // Dots must sit at positions 4, 7 and 10, as in "8471.30.12.345", which splits
                // into "8471.30.12" and "345".
                case 14:
                    {
                        if (!(ncm[4] == '.' && ncm[7] == '.') || !(ncm[10] == '.'))
                        {
                            return false;
                        }
                        if (ncm.Replace(".", "").Any(c => !char.IsDigit(c)))
                        {
                            return false;
                        }
                        string parte1 = ncm.Substring(0, 10);
                        string parte2 = ncm.Substring(11, 3);
                        return ValidarNcmDb(parte1, parte2, out ncmCompleto);
                    }
                // Already in full dotted form; only the first fourteen characters are checked,
                // then the string is looked up unchanged.
                case 15:
                    if ((ncm[4] != '.' || ncm[7] != '.' || ncm[10] != '.'))
                    {
                        return false;
                    }
                    if (ncm.Substring(0, 14).Replace(".", "").Any(c => !char.IsDigit(c)))
                    {
                        return false;
                    }
                    ncmCompleto = ncm;
                    return ExisteNcm(ncm);
                default:
                    ncmCompleto = null;
                    return false;
            }
        }
    }
}
