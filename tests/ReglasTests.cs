/*
 * Checks NcmModel.Valido against one sample model: the full model is expected valid and a blank
 * Ncm invalid. Each other case edits one entry of a fresh copy and asserts the result. Every case
 * builds its own model, so edits never carry over between cases.
 */
using Alpha.ProcesoExcelSufijos.DA;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Alpha.ProcesoExcelSufijos.Tests
{
    public class ReglasTests
    {
        /// <summary>
        /// Returns a new instance on each call. The list indexes used below depend on this exact
        /// CamposSufijos order: 1 is ZA, 3 is TA02, 5 is CU01.
        /// </summary>
        private static NcmModel Modelo()
        {
            return new NcmModel
            {
                Ncm = "6109.10.00.100K",
                Sufijos = new[] { "AA", "ZA", "TA01", "TA02", "TA00", "CU01" }.Select(s => new Sufijo { SUFIJO = s }).ToList(),
                CamposSufijos = new List<CampoSufijo>
                {
                    new CampoSufijo { Sufijo = "AA", Columna = "Marca" },
                    new CampoSufijo { Sufijo = "ZA", Columna = "Cantidad" },
                    new CampoSufijo { Sufijo = "TA01", Columna = "Tela", ValoresVerdaderos = new List<string> { "algodón" } },
                    new CampoSufijo { Sufijo = "TA02", Columna = "Tela", MatcheoValoresVerdaderos = MatcheoValoresVerdaderos.Contiene, ValoresVerdaderos = new List<string> { "POLI" } },
                    new CampoSufijo { Sufijo = "TA00", PorDefecto = true },
                    new CampoSufijo { Sufijo = "CU01", Columna = "Material", ValoresVerdaderos = new List<string> { "CUERO" } },
                },
            };
        }

        [Fact]
        public void ValidoExigeColumnasYValoresSalvoPorDefecto()
        {
            Assert.True(Modelo().Valido());
            // A whitespace-only Ncm with no suffixes is expected to fail.
            Assert.False(new NcmModel { Ncm = " " }.Valido());

            var sinColumna = Modelo();
            sinColumna.CamposSufijos[1].Columna = null;
            Assert.False(sinColumna.Valido());

            var sinMapeo = Modelo();
            // Drops AA's mapping while AA stays in Sufijos.
            sinMapeo.CamposSufijos.RemoveAt(0);
            Assert.False(sinMapeo.Valido());

            var sinValores = Modelo();
            // Index 5 is CU01. An empty, not null, list of true values is expected to fail.
            sinValores.CamposSufijos[5].ValoresVerdaderos = new List<string>();
            Assert.False(sinValores.Valido());

            var sinValoresConDefecto = Modelo();
            // Index 3 is TA02. With TA00 marked PorDefecto in the model, null values on TA02 are
            // still expected valid.
            sinValoresConDefecto.CamposSufijos[3].ValoresVerdaderos = null;
            Assert.True(sinValoresConDefecto.Valido());
        }
    }
}
