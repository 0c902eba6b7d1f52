/*
 * xUnit creates one BaseDeDatos for all classes in the "BaseDeDatos" collection and disposes of it
 * after them. Each instance starts ServidorTds on a new, uniquely named SQLite file, so the schema
 * and data scripts run afresh. Tests run one at a time.
 */
using Alpha.ProcesoExcelSufijos.DA;
using Alpha.Stubs.SqlServer;
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Alpha.ProcesoExcelSufijos.Tests
{
    /// <summary>
    /// The SQL Server stand-in started in-process on a free loopback port, over a fresh database.
    /// </summary>
    public class BaseDeDatos : IDisposable
    {
        private readonly ServidorTds servidor;
        public string ConnectionString { get; }

        public BaseDeDatos()
        {
            var archivo = Path.Combine(Path.GetTempPath(), "sintia-" + Guid.NewGuid() + ".db");
            // Port 0 lets the system choose a free port, and Puerto reads it once Iniciar is
            // listening.
            servidor = new ServidorTds(archivo, 0);
            servidor.Iniciar();
            ConnectionString = "Data Source=127.0.0.1," + servidor.Puerto + ";Initial Catalog=SINTIA;User ID=test;Password=test";
        }

        public ContextoDb Contexto() => new ContextoDb(ConnectionString);

        public void Dispose() => servidor.Detener();
    }

    [CollectionDefinition("BaseDeDatos")]
    public class ColeccionBaseDeDatos : ICollectionFixture<BaseDeDatos> { }
}
