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
        public void ValidarNcmAceptaSusCuatroFormasYRechazaLasDemas()
        {
            using ( var ctx = db.Contexto() )
            {
                var da = new SintiaDA(ctx);
                Assert.True(da.ValidarNcm("84713012000", out var completo));
                Assert.Equal("8471.30.12.000A", completo);
                Assert.True(da.ValidarNcm("61091000100K", out completo));
                Assert.Equal("6109.10.00.100K", completo);
                Assert.True(da.ValidarNcm("6203,42,00,110", out completo));
                Assert.Equal("6203.42.00.110W", completo);
                Assert.True(da.ValidarNcm("6403.99.90.900R", out completo));
                Assert.Equal("6403.99.90.900R", completo);
                Assert.False(da.ValidarNcm("99999999999", out completo));
                Assert.False(da.ValidarNcm("6403-99", out completo));
            }
        }

        [Fact]
        public void SelectSufijosAgregaNingunoPorGrupo()
        {
            using ( var ctx = db.Contexto() )
            {
                var sufijos = new SintiaDA(ctx).SelectSufijos("6109.10.00.100K");
                Assert.Equal(new[] { "AA", "TA01", "TA02", "ZA", "TA00" }, sufijos.Select(s => s.SUFIJO));
                Assert.Equal("NINGUNO", sufijos.Last().DETALLE);
                Assert.Equal("ALGODON", sufijos[1].DETALLE);
            }
        }
    }
}
