/*
 * Checks the data access classes against the shared database: each test opens its own ContextoDb
 * and uses catalog and article keys that the other tests in this class don't use, because the
 * database lives for the whole collection.
 */
using Alpha.ProcesoExcelSufijos.DA;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Alpha.ProcesoExcelSufijos.Tests
{
    [Collection("BaseDeDatos")]
    public class DATests
    {
        private readonly BaseDeDatos db;

        public DATests(BaseDeDatos db)
        {
            this.db = db;
        }

        [Fact]
        public void InsertCamposSufijosReemplazaLoGuardadoYSelectCamposLoDevuelve()
        {
            using ( var ctx = db.Contexto() )
            {
                var da = new ProcesoExcelSufijosDA(ctx);
                // The first save for this NCM holds AA and a CU01 with Contiene. The second save,
                // with CU01 and CU02 only, is expected to replace it entirely, so AA is gone and
                // CU01 takes the second call's values.
                da.InsertCamposSufijos(new[]
                {
                    new CampoSufijo { NCM = "6403.99.90.900R", Sufijo = "AA", Columna = "Marca" },
                    new CampoSufijo { NCM = "6403.99.90.900R", Sufijo = "CU01", Columna = "Material", MatcheoValoresVerdaderos = MatcheoValoresVerdaderos.Contiene, ValoresVerdaderos = new List<string> { "CUERO", "VACUNO" } },
                });
                da.InsertCamposSufijos(new[]
                {
                    new CampoSufijo { NCM = "6403.99.90.900R", Sufijo = "CU01", Columna = "Material", PorDefecto = true, MatcheoValoresVerdaderos = MatcheoValoresVerdaderos.Exacto, ValoresVerdaderos = new List<string> { "CUERO" } },
                    new CampoSufijo { NCM = "6403.99.90.900R", Sufijo = "CU02", Columna = "Material", ValoresVerdaderos = new List<string> { "PU", "PVC" } },
                });
                var campos = da.SelectCampos("6403.99.90.900R");
                Assert.Equal(new[] { "CU01", "CU02" }, campos.Select(c => c.Sufijo).OrderBy(s => s));
                var cuero = campos.Single(c => c.Sufijo == "CU01");
                Assert.True(cuero.PorDefecto);
                Assert.Equal(MatcheoValoresVerdaderos.Exacto, cuero.MatcheoValoresVerdaderos);
                // ValoresVerdaderosString is the list joined by commas without spaces: {"PU",
                // "PVC"} gives "PU,PVC".
                Assert.Equal("CUERO", cuero.ValoresVerdaderosString);
                Assert.Equal("PU,PVC", campos.Single(c => c.Sufijo == "CU02").ValoresVerdaderosString);
            }
        }

        [Fact]
        public void InsertSufijoEnArticuloCatalogoInsertaYLuegoActualiza()
        {
            using ( var ctx = db.Contexto() )
            {
                var da = new SintiaDA(ctx);
                da.InsertSufijoEnArticuloCatalogo("B2", "ART-9", "6403.99.90.900R", "AA(X)-");
                // Same catalog and article again: the row is expected to be updated in place, so
                // exactly one row remains, holding the second value.
                da.InsertSufijoEnArticuloCatalogo("B2", "ART-9", "6403.99.90.900R", "AA(Y)-CU01-");
                Assert.Equal(new[] { "AA(Y)-CU01-" }, ctx.Query<string>("SELECT Sufijos FROM catarticulos WHERE IdCatalogo='B2' AND IDARTICULO='ART-9'"));
            }
        }

        [Fact]
        public void GuardarCambiosConfirmaYDisposeSinGuardarDescarta()
        {
            using ( var ctx = db.Contexto() )
            {
                new SintiaDA(ctx).InsertSufijoEnArticuloCatalogo("A1", "G-1", "8471.30.12.000A", "AA(1)-");
                ctx.GuardarCambios();
                // This row comes after the last GuardarCambios and is never saved, so disposing of
                // the context must discard it, and a fresh context finds only G-1.
                new SintiaDA(ctx).InsertSufijoEnArticuloCatalogo("A1", "G-2", "8471.30.12.000A", "AA(2)-");
            }
            using ( var ctx = db.Contexto() )
            {
                Assert.Equal(new[] { "G-1" }, ctx.Query<string>("SELECT IDARTICULO FROM catarticulos WHERE IdCatalogo='A1' AND IDARTICULO LIKE 'G-%'"));
            }
        }
    }
}
