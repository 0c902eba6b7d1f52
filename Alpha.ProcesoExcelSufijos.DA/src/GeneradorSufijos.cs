/*
 * Builds the suffix text stored for one spreadsheet row, using per-NCM rules held in NcmModel
 * objects indexed by their Ncm. Callers check TieneNcmModel first, because GenerarSufijos indexes
 * the dictionary directly and throws for an unknown key. Two-letter suffixes are written first,
 * each as its code plus the cell value in parentheses, with Z suffixes reduced to the largest
 * number found in the cell. Then each four-letter group picks one matching CampoSufijo or its
 * default. Parts are joined with "-" and the result always ends with a trailing "-".
 */
using Alpha.Util.Ale;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Alpha.ProcesoExcelSufijos.DA
{
    public class GeneradorSufijos
    {
        /// <summary>
        /// Keyed by Ncm; ToDictionary throws if two models share an Ncm or one has a null Ncm.
        /// </summary>
        private readonly Dictionary<string, NcmModel> ncmModels;
        /// <summary>
        /// Argentine culture reads comma as decimal and dot as thousands separator, so "1.234,5"
        /// parses as 1234.5.
        /// </summary>
        private readonly CultureInfo culturaArg = new CultureInfo("es-AR");
        /// <summary>
        /// Matches a run that starts and ends with a digit, allowing dots and commas inside; in
        /// "entre 1.234,5 y 12 kg" it finds "1.234,5" and "12".
        /// </summary>
        private readonly Regex regex = new Regex(@"\d([\d.,]*\d)*");
        public GeneradorSufijos(IEnumerable<NcmModel> ncmModels)
        {
            if (ncmModels is null)
            {
                throw new ArgumentNullException(nameof(ncmModels));
            }
            this.ncmModels = ncmModels.ToDictionary(n => n.Ncm);
        }

        public bool TieneNcmModel(string ncm)
        {
            return ncmModels.ContainsKey(ncm);
        }

        public string GenerarSufijos(string ncm, DataRow dataRow)
        {
            NcmModel ncmModel = ncmModels[ncm];
            // Four-letter codes are reduced to their distinct two-letter prefixes; each prefix is
            // one group resolved in the second loop, in first-seen order.
            List<string> sufijosA_Y = (from n in ncmModel.Sufijos where n.SUFIJO.Length == 4 select n.SUFIJO.Substring(0, 2)).Distinct().ToList();
            // Output order of the two-letter parts follows the order of ncmModel.Sufijos.
            List<string> sufijosColumnas = (from n in ncmModel.Sufijos where n.SUFIJO.Length == 2 select n.SUFIJO).ToList();
            StringBuilder stringBuilder = new StringBuilder();
            bool primero = true;
            foreach (string sufijo2Letras in sufijosColumnas)
            {
                CampoSufijo campoSufijo = ncmModel.CamposSufijos.FirstOrDefault(c => c.Sufijo == sufijo2Letras);
                // A two-letter suffix with no CampoSufijo is dropped entirely, adding neither text
                // nor separator.
                if (campoSufijo is null)
                {
                    continue;
                }
                // primero is shared by both loops, so a dash goes between parts but never before
                // the first one.
                if (primero)
                {
                    primero = false;
                }
                else
                {
                    stringBuilder.Append("-");
                }
                string valor = dataRow[campoSufijo.Columna].ToString();
                if (sufijo2Letras[0] == 'Z') //Sufijos del 001 al 099 (ZA-ZZ): Indica el MAYOR resultado mostrado por el semáforo donde existe el sufijo del ítem.
                {
                    // Starting at zero means a cell with no numbers yields "000000"; the regex
                    // never captures a minus sign, so every match is non-negative.
                    decimal numeroMaximo = 0;
                    foreach (Match item in regex.Matches(valor))
                    {
                        // Each match is read first with Argentine separators and, only if that
                        // fails, with invariant ones.
                        if (decimal.TryParse(item.Value, NumberStyles.Number, culturaArg, out decimal numero))
                        {
                            if (numero > numeroMaximo)
                            {
                                numeroMaximo = numero;
                            }
                        }
                        else if (decimal.TryParse(item.Value, NumberStyles.Number, CultureInfo.InvariantCulture, out numero))
                        {
                            if (numero > numeroMaximo)
                            {
                                numeroMaximo = numero;
                            }
                        }
                    }
                    // The maximum is rounded up and padded to six digits: a cell "12,3 / 8" gives
                    // 12.3, then 13, written as "ZA(000013)" for suffix ZA.
                    stringBuilder.Append(sufijo2Letras + "(" + ((int)Math.Ceiling(numeroMaximo)).ToString().PadLeft(6, '0') + ")");
                    continue;
                }
                // Other two-letter suffixes copy the raw cell text unchanged between the
                // parentheses.
                stringBuilder.Append(sufijo2Letras + "(" + valor + ")");
            }


            foreach (string sufijo4Letras in sufijosA_Y)
            {
                // All fields whose code starts with the group prefix, including any "00" entry;
                // the query is re-evaluated each time it is enumerated.
                IEnumerable<CampoSufijo> campoSufijos = ncmModel.CamposSufijos.Where(c => c.Sufijo.Substring(0, 2) == sufijo4Letras);
                bool sufijoEncontrado = false;

                // Columns are scanned in table order and the first matching field wins; the breaks
                // stop both loops so each group contributes at most one suffix.
                foreach (DataColumn columna in dataRow.Table.Columns)
                {
                    foreach (CampoSufijo campoSufijo in campoSufijos.Where(c => c.Columna == columna.ColumnName))
                    {
                        // An empty cell (DBNull) gives an empty string.
                        string valor = dataRow[columna.ColumnName].ToString();
                        valor = valor.SacarTildes().ToUpper();
                        // With Contiene the normalized cell needs only to contain one normalized
                        // true value, so "ACERO" matches "ACERO INOX"; otherwise it must equal one
                        // exactly. A null ValoresVerdaderos never matches, while an empty string
                        // in the list matches any cell under Contiene.
                        if ((campoSufijo.MatcheoValoresVerdaderos == MatcheoValoresVerdaderos.Contiene && campoSufijo.ValoresVerdaderos?.Select(s => s.SacarTildes().ToUpper())?.Any(v => valor.Contains(v) == true) == true) ||
                            (campoSufijo.MatcheoValoresVerdaderos != MatcheoValoresVerdaderos.Contiene && campoSufijo.ValoresVerdaderos?.Select(s => s.SacarTildes().ToUpper())?.Contains(valor) == true))
                        {
                            if (primero)
                            {
                                primero = false;
                            }
                            else
                            {
                                stringBuilder.Append("-");
                            }
                            stringBuilder.Append(campoSufijo.Sufijo);
                            sufijoEncontrado = true;
                            break;
                        }
                    }
                    if (sufijoEncontrado)
                    {
                        break;
                    }
                }
                if (sufijoEncontrado)
                {
                    continue;
                }
                // When no column matched, the first field marked PorDefecto supplies the suffix;
                // without one, or if its code is blank, the group adds nothing.
                string sufijoPorDefecto = campoSufijos.FirstOrDefault(c => c.PorDefecto)?.Sufijo;
                if (!string.IsNullOrWhiteSpace(sufijoPorDefecto))
                {
                    if (primero)
                    {
                        primero = false;
                    }
                    else
                    {
                        stringBuilder.Append("-");
                    }
                    stringBuilder.Append(sufijoPorDefecto);
                }
            }
            // The trailing dash is appended unconditionally, so a row that produced no parts
            // returns just "-".
            stringBuilder.Append("-");
            return stringBuilder.ToString();
        }
    }
}
