using System.Globalization;
using System.Linq;
using System.Text;

namespace Alpha.Util.Ale
{
    public static class StringExtensions
    {
        /// <summary>
        /// Removes the accents of a text, e.g. "Algodón" gives "Algodon". Everything else stays.
        /// </summary>
        public static string SacarTildes(this string texto)
        {
            var sinTildes = texto.Normalize(NormalizationForm.FormD).Where(c => CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark);
            return new string(sinTildes.ToArray()).Normalize(NormalizationForm.FormC);
        }
    }
}
