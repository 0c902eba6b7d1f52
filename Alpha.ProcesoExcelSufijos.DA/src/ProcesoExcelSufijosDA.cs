/*
 * Reads and rewrites, through ContextoDb, the column mappings of each position and their true
 * values, which sit in two tables keyed by NCM and Sufijo. SelectCampos first loads the mappings
 * and then fills in each one's true values. InsertCamposSufijos replaces every stored row for each
 * NCM found in its input.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Alpha.ProcesoExcelSufijos.DA
{
    public class ProcesoExcelSufijosDA
    {
        private readonly ContextoDb db;

        public ProcesoExcelSufijosDA(ContextoDb db)
        {
            this.db = db ?? throw new ArgumentNullException(nameof(db));
        }

        /// <summary>
        /// Loads the mappings for a position, with each one's true values, using one extra query
        /// per mapping.
        /// </summary>
        public List<CampoSufijo> SelectCampos(string Ncm)
        {
            List<CampoSufijo> result = db.Query<CampoSufijo>("SELECT * FROM CamposSufijosExcel WHERE NCM=@Ncm", new { Ncm }).ToList();
            foreach (CampoSufijo campo in result)
            {
                // True values are matched on both NCM and Sufijo, so two mappings of one position
                // keep separate lists.
                campo.ValoresVerdaderos = db.Query<string>("SELECT ValorVerdadero FROM ValoresVerdaderosSufijosExcel WHERE NCM=@NCM AND Sufijo=@Sufijo", new { campo.NCM, campo.Sufijo }).ToList();
            }
            return result;
        }

        public void InsertCamposSufijos(IEnumerable<CampoSufijo> campoSufijos)
        {
            // Grouping by NCM means a position missing from the input keeps its stored rows, while
            // a position that is present loses any stored mapping the input leaves out.
            foreach (var item in campoSufijos.GroupBy(c => c.NCM))
            {
                // True values are deleted before the mappings, and the new set replaces the stored
                // one in full. Running twice in one transaction gives the same result.
                db.Execute("DELETE FROM ValoresVerdaderosSufijosExcel WHERE NCM=@Ncm", new { Ncm = item.Key});
                db.Execute("DELETE FROM CamposSufijosExcel WHERE NCM=@Ncm", new { Ncm = item.Key});
                foreach (CampoSufijo campoSufijo in item) 
                {
                    db.Execute("INSERT INTO CamposSufijosExcel ([NCM],[Sufijo],[Columna],[PorDefecto],[MatcheoValoresVerdaderos]) VALUES (@NCM,@Sufijo,@Columna,@PorDefecto,@MatcheoValoresVerdaderos)", 
                        new { campoSufijo.NCM, campoSufijo.Sufijo, campoSufijo.Columna, campoSufijo.PorDefecto, MatcheoValoresVerdaderos = campoSufijo.MatcheoValoresVerdaderos});
                    // A mapping with null ValoresVerdaderos is still inserted but gets no
                    // true-value rows, so GenerarSufijos can only pick it as a group default.
                    if (campoSufijo.ValoresVerdaderos != null)
                    {
                        foreach (string valorVerdadero in campoSufijo.ValoresVerdaderos)
                        {
                            db.Execute("INSERT INTO [dbo].[ValoresVerdaderosSufijosExcel] (NCM,Sufijo,ValorVerdadero) VALUES (@NCM,@Sufijo,@ValorVerdadero)", 
                                new { campoSufijo.NCM, campoSufijo.Sufijo, ValorVerdadero = valorVerdadero }
                            );
                        }
                    }
                }
            }
        }
    }
}
