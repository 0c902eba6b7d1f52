/*
 * Holds the suffix configuration for one NCM and checks whether it is complete enough for
 * generating suffixes. Valido requires a non-blank Ncm; each two-letter suffix needs a CampoSufijo
 * with a column, and each four-letter group needs either a default entry or fields that, apart
 * from "00" codes, have a column and true values.
 */
using System.Collections.Generic;
using System.Linq;

namespace Alpha.ProcesoExcelSufijos.DA
{
    public class NcmModel
    {
        public string Ncm { get; set; }
        public List<Sufijo> Sufijos { get; set; }
        public List<CampoSufijo> CamposSufijos { get; set; }
        public bool PonerEnRojo { get; set; }

        public bool Valido()
        {
            if (string.IsNullOrWhiteSpace(this.Ncm))
            {
                return false;
            }
            // An empty list is valid; a null list skips every check below and also reaches the
            // final true.
            if (this.Sufijos?.Any() == false)
            {
                return true;
            }
            if (this.Sufijos != null)
            {
                
                var sufijos2Letras = from s in Sufijos where s.SUFIJO.Length == 2 select s;
                foreach (Sufijo sufijo in sufijos2Letras)
                {
                    CampoSufijo campoSufijo = CamposSufijos.FirstOrDefault(c => c.Sufijo == sufijo.SUFIJO);
                    if (campoSufijo is null)
                    {
                        return false;
                    }
                    else
                    {
                        if (string.IsNullOrWhiteSpace(campoSufijo.Columna))
                        {
                            return false;
                        }
                    }
                }
                var gruposPorAY = from s in Sufijos where s.SUFIJO.Length == 4 group s by s.SUFIJO.Substring(0, 2);
                foreach (var grupo in gruposPorAY)
                {
                    List<CampoSufijo> campos = (from c in CamposSufijos where grupo.Select(g => g.SUFIJO).Contains(c.Sufijo) select c).ToList();
                    // A group with a default entry is accepted without inspecting its other
                    // fields.
                    if (campos.Any(c => c.PorDefecto))
                    {
                        continue;
                    }
                    // A group whose codes match no configured field cannot be resolved, so the
                    // model is rejected.
                    if (campos?.Any() == false)
                    {
                        return false;
                    }
                    // Codes ending in "00", such as the entries SelectSufijos adds, are exempt
                    // from needing a column or true values.
                    if (campos.Any(c => (!c.Sufijo.EndsWith("00")) && (string.IsNullOrWhiteSpace(c.Columna) || (c.ValoresVerdaderos?.Any() != true))))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }


}
