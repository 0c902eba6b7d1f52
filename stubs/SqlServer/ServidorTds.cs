// Stand-in for SQL Server, so the program and its tests run where SQL Server cannot: it is not
// SQL Server. It answers SqlClient in just the part of the TDS protocol that this project uses and
// runs every statement for real on SQLite (Mono.Data.Sqlite), in the database file named on its
// command line, translating only the T-SQL forms that the project's SQL and schema use.
using Mono.Data.Sqlite;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace Alpha.Stubs.SqlServer
{
    public class ServidorTds
    {
        private readonly string archivoDb;
        private readonly TcpListener listener;
        internal long descriptor;

        public ServidorTds(string archivoDb, int puerto)
        {
            this.archivoDb = archivoDb;
            // Only clients on the loopback address can connect.
            listener = new TcpListener(IPAddress.Loopback, puerto);
        }

        public int Puerto => ((IPEndPoint)listener.LocalEndpoint).Port;

        public static void Main(string[] args)
        {
            var servidor = new ServidorTds(args[0], args.Length > 1 ? int.Parse(args[1]) : 1433);
            servidor.Iniciar();
            Console.WriteLine("Escuchando en 127.0.0.1:" + servidor.Puerto + ", base " + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Iniciar()
        {
            if ( !File.Exists(archivoDb) )
            {
                using ( var conexion = Abrir() )
                {
                    var sesion = new Sesion(this, conexion);
                    new SqliteCommand("CREATE TABLE procedimientos_stub (nombre TEXT PRIMARY KEY, cuerpo TEXT)", conexion).ExecuteNonQuery();
                    foreach ( var script in new[] { "Sintia.sql", "datos.sql" } )
                    {
                        var texto = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, script));
                        foreach ( var lote in Regex.Split(texto, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase).Where(l => l.Trim() != "") )
                        {
                            using ( var reader = sesion.Ejecutar(lote, new Dictionary<string, object>()) )
                            {
                                while ( reader.NextResult() ) { }
                            }
                        }
                    }
                }
            }
            listener.Start();
            new Thread(() =>
            {
                while ( true )
                {
                    TcpClient cliente;
                    try { cliente = listener.AcceptTcpClient(); }
                    catch ( Exception ) { return; }
                    new Thread(() => Atender(cliente)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        public void Detener()
        {
            listener.Stop();
        }

        private SqliteConnection Abrir()
        {
            var conexion = new SqliteConnection("Data Source=" + archivoDb + ";Version=3");
            conexion.Open();
            new SqliteCommand("PRAGMA busy_timeout=10000", conexion).ExecuteNonQuery();
            return conexion;
        }

        private void Atender(TcpClient cliente)
        {
            using ( cliente )
            using ( var conexion = Abrir() )
            {
                var stream = cliente.GetStream();
                var rd = new BinaryReader(stream);
                var sesion = new Sesion(this, conexion);
                try
                {
                    for ( var datos = LeerMensaje(rd, out byte tipo, out byte estado); datos != null; datos = LeerMensaje(rd, out tipo, out estado) )
                    {
                        // Bit 0x08: the client reuses a pooled connection and wants it clean.
                        if ( ( estado & 0x08 ) != 0 )
                        {
                            // Resetting a pooled connection here only rolls back an open
                            // transaction, while SQL Server's reset also clears the rest of the
                            // session state, such as temporary tables and SET options.
                            sesion.Reiniciar();
                        }
                        var respuesta = new MemoryStream();
                        sesion.Procesar(tipo, datos, respuesta);
                        Enviar(stream, respuesta.ToArray());
                    }
                }
                catch ( IOException ) { }
            }
        }

        private static byte[] LeerMensaje(BinaryReader rd, out byte tipo, out byte estado)
        {
            var mensaje = new MemoryStream();
            tipo = estado = 0;
            byte[] cabecera;
            do
            {
                cabecera = rd.ReadBytes(8);
                if ( cabecera.Length < 8 )
                {
                    return null;
                }
                tipo = cabecera[0];
                estado |= cabecera[1];
                var cuerpo = rd.ReadBytes(( ( cabecera[2] << 8 ) | cabecera[3] ) - 8);
                mensaje.Write(cuerpo, 0, cuerpo.Length);
            } while ( ( cabecera[1] & 0x01 ) == 0 );
            return mensaje.ToArray();
        }

        /// <summary>
        /// Sends a reply (type 4, tabular result) split in packets of at most 4096 bytes.
        /// </summary>
        private static void Enviar(Stream stream, byte[] respuesta)
        {
            int desde = 0;
            byte numero = 1;
            do
            {
                int largo = Math.Min(4088, respuesta.Length - desde);
                bool ultimo = desde + largo == respuesta.Length;
                var paquete = new byte[largo + 8];
                paquete[0] = 4;
                paquete[1] = (byte)( ultimo ? 1 : 0 );
                paquete[2] = (byte)( ( largo + 8 ) >> 8 );
                paquete[3] = (byte)( largo + 8 );
                paquete[6] = numero++;
                Array.Copy(respuesta, desde, paquete, 8, largo);
                stream.Write(paquete, 0, paquete.Length);
                desde += largo;
            } while ( desde < respuesta.Length );
        }
    }

    /// <summary>
    /// One client connection, with its own SQLite connection and transaction.
    /// </summary>
    internal class Sesion
    {
        private static readonly byte[] collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        private readonly ServidorTds servidor;
        private readonly SqliteConnection conexion;
        private bool enTransaccion;

        public Sesion(ServidorTds servidor, SqliteConnection conexion)
        {
            this.servidor = servidor;
            this.conexion = conexion;
        }

        public void Reiniciar()
        {
            if ( enTransaccion )
            {
                Sql("ROLLBACK");
            }
        }

        private void Sql(string sql)
        {
            new SqliteCommand(sql, conexion).ExecuteNonQuery();
            enTransaccion = sql != "COMMIT" && sql != "ROLLBACK";
        }

        public void Procesar(byte tipo, byte[] datos, MemoryStream r)
        {
            var w = new BinaryWriter(r, Encoding.Unicode);
            switch ( tipo )
            {
                case 0x12: // PRELOGIN: VERSION, ENCRYPTION = 2 (not supported), terminator
                    w.Write(new byte[] { 0x00, 0x00, 0x0B, 0x00, 0x06, 0x01, 0x00, 0x11, 0x00, 0x01, 0xFF, 0x0F, 0x00, 0x00, 0x00, 0x00, 0x00, 0x02 });
                    break;
                // The login packet is never read, so any user name and password are accepted,
                // whereas SQL Server checks them and answers a bad login with an error.
                case 0x10: // LOGIN7: collation, LOGINACK for TDS 7.4, DONE
                    EnvChange(w, 7, collation, new byte[0]);
                    var programa = Encoding.Unicode.GetBytes("ServidorTds");
                    w.Write((byte)0xAD);
                    w.Write((ushort)( 10 + programa.Length ));
                    w.Write(new byte[] { 0x01, 0x74, 0x00, 0x00, 0x04, (byte)( programa.Length / 2 ) });
                    w.Write(programa);
                    w.Write(new byte[] { 0x0F, 0x00, 0x00, 0x00 });
                    Done(w, 0xFD, 0, 0, 0);
                    break;
                case 0x0E: // transaction manager request
                    int pedido = BitConverter.ToUInt16(datos, BitConverter.ToInt32(datos, 0));
                    var id = BitConverter.GetBytes(Interlocked.Increment(ref servidor.descriptor));
                    // Only begin (5), commit (7) and rollback (8) are acted on; any other
                    // transaction manager request gets a bare DONE and changes nothing, unlike SQL
                    // Server.
                    if ( pedido == 5 )
                    {
                        Reiniciar();
                        Sql("BEGIN");
                        EnvChange(w, 8, id, new byte[0]);
                    }
                    else if ( pedido == 7 || pedido == 8 )
                    {
                        Sql(pedido == 7 ? "COMMIT" : "ROLLBACK");
                        EnvChange(w, (byte)( pedido == 7 ? 9 : 10 ), new byte[0], id);
                    }
                    Done(w, 0xFD, 0, 0, 0);
                    break;
                case 0x01: // SQL batch
                    int inicio = BitConverter.ToInt32(datos, 0);
                    Responder(Encoding.Unicode.GetString(datos, inicio, datos.Length - inicio), new Dictionary<string, object>(), r, false);
                    break;
                case 0x03: // RPC
                    Rpc(new BinaryReader(new MemoryStream(datos), Encoding.Unicode), r);
                    break;
                default:
                    throw new IOException("Tipo de paquete no soportado: " + tipo);
            }
        }

        private void Rpc(BinaryReader rd, MemoryStream r)
        {
            rd.ReadBytes(rd.ReadInt32() - 4);
            int largoNombre = rd.ReadUInt16();
            string nombre = largoNombre == 0xFFFF ? "#" + rd.ReadUInt16() : new string(rd.ReadChars(largoNombre));
            rd.ReadUInt16();
            var valores = new List<object>();
            var parametros = new Dictionary<string, object>();
            while ( rd.BaseStream.Position < rd.BaseStream.Length )
            {
                string parametro = new string(rd.ReadChars(rd.ReadByte()));
                rd.ReadByte();
                object valor = LeerValor(rd);
                valores.Add(valor);
                if ( parametro != "" )
                {
                    parametros[parametro] = valor;
                }
            }
            if ( nombre == "#10" ) // sp_executesql
            {
                Responder((string)valores[0], parametros.Where(p => p.Key != "@stmt" && p.Key != "@params").ToDictionary(p => p.Key, p => p.Value), r, true);
                return;
            }
            // A stored procedure runs its kept body; an unknown one fails as an EXEC that SQLite lacks.
            var comando = new SqliteCommand("SELECT cuerpo FROM procedimientos_stub WHERE nombre = @nombre COLLATE NOCASE", conexion);
            comando.Parameters.AddWithValue("@nombre", nombre);
            Responder(comando.ExecuteScalar() as string ?? "EXEC " + nombre, parametros, r, true);
        }

        private static object LeerValor(BinaryReader rd)
        {
            byte tipo = rd.ReadByte();
            // Only NVARCHAR, INTN and BITN parameters are read; any other type, such as a date or
            // a decimal, throws here, while SQL Server accepts them.
            switch ( tipo )
            {
                case 0xE7: // NVARCHAR
                    rd.ReadBytes(7);
                    int largo = rd.ReadUInt16();
                    return largo == 0xFFFF ? DBNull.Value : (object)Encoding.Unicode.GetString(rd.ReadBytes(largo));
                case 0x26: // INTN
                case 0x68: // BITN
                    rd.ReadByte();
                    switch ( rd.ReadByte() )
                    {
                        case 0: return DBNull.Value;
                        case 1: return tipo == 0x68 ? (object)( rd.ReadByte() != 0 ) : (long)rd.ReadByte();
                        case 2: return (long)rd.ReadInt16();
                        case 4: return (long)rd.ReadInt32();
                        default: return rd.ReadInt64();
                    }
                default:
                    throw new NotSupportedException("Tipo de parametro no soportado: " + tipo);
            }
        }

        /// <summary>
        /// Runs a batch or a statement on SQLite and writes its results as TDS tokens. A failure
        /// becomes an ERROR token, so the client throws and the connection stays usable.
        /// </summary>
        private void Responder(string sql, Dictionary<string, object> parametros, MemoryStream r, bool rpc)
        {
            var w = new BinaryWriter(r, Encoding.Unicode);
            try
            {
                using ( var reader = Ejecutar(sql, parametros) )
                {
                    bool conResultados = false;
                    do
                    {
                        if ( reader.FieldCount > 0 )
                        {
                            conResultados = true;
                            EscribirResultado(w, reader, rpc);
                        }
                    } while ( reader.NextResult() );
                    if ( !conResultados )
                    {
                        Done(w, rpc ? (byte)0xFF : (byte)0xFD, (ushort)( rpc ? 0x11 : 0x10 ), 0xC3, Math.Max(reader.RecordsAffected, 0));
                    }
                    else if ( !rpc )
                    {
                        Done(w, 0xFD, 0, 0xC1, 0);
                    }
                }
            }
            catch ( Exception ex )
            {
                Error(w, ex.Message, rpc);
                return;
            }
            if ( rpc )
            {
                // The return status is always 0, whereas SQL Server sends the value the procedure
                // returned.
                w.Write((byte)0x79);
                w.Write(0);
                Done(w, 0xFE, 0, 0xE0, 0);
            }
        }

        /// <summary>
        /// Translates the T-SQL forms that SQLite lacks: [dbo]., INSERT without INTO,
        /// CREATE PROCEDURE (kept in procedimientos_stub) and IF EXISTS ... ELSE.
        /// </summary>
        public SqliteDataReader Ejecutar(string sql, Dictionary<string, object> parametros)
        {
            sql = Regex.Replace(sql, @"\[dbo\]\.|\bdbo\.", "", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bINSERT\s+(?!INTO\b)(\w+)\s*\(", "INSERT INTO $1(", RegexOptions.IgnoreCase);
            var procedimiento = Regex.Match(sql, @"^\s*CREATE\s+PROC(?:EDURE)?\s+\[?(\w+)\]?.*?\bAS\b(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if ( procedimiento.Success )
            {
                sql = "INSERT INTO procedimientos_stub (nombre, cuerpo) VALUES (@nombre_stub, @cuerpo_stub)";
                parametros = new Dictionary<string, object> { ["@nombre_stub"] = procedimiento.Groups[1].Value, ["@cuerpo_stub"] = procedimiento.Groups[2].Value };
            }
            var si = Regex.Match(sql, @"^\s*IF\s+EXISTS\s*\((.*?)\)\s*BEGIN\b(.*?)\bEND\s+ELSE\s+BEGIN\b(.*)\bEND\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if ( si.Success )
            {
                sql = Convert.ToInt64(Comando("SELECT EXISTS (" + si.Groups[1].Value + ")", parametros).ExecuteScalar()) != 0 ? si.Groups[2].Value : si.Groups[3].Value;
            }
            return Comando(sql, parametros).ExecuteReader();
        }

        private SqliteCommand Comando(string sql, Dictionary<string, object> parametros)
        {
            var comando = new SqliteCommand(sql, conexion);
            foreach ( var parametro in parametros )
            {
                comando.Parameters.AddWithValue(parametro.Key, parametro.Value);
            }
            return comando;
        }

        /// <summary>
        /// COLMETADATA and ROW tokens: bit columns as BITN, integers as INTN, the rest as NVARCHAR.
        /// </summary>
        private static void EscribirResultado(BinaryWriter w, SqliteDataReader reader, bool rpc)
        {
            var filas = new List<object[]>();
            while ( reader.Read() )
            {
                var fila = new object[reader.FieldCount];
                reader.GetValues(fila);
                filas.Add(fila);
            }
            var tipos = new byte[reader.FieldCount];
            w.Write((byte)0x81);
            w.Write((ushort)reader.FieldCount);
            for ( int i = 0; i < reader.FieldCount; i++ )
            {
                var declarado = reader.GetDataTypeName(i).ToUpperInvariant();
                var valor = filas.Select(f => f[i]).FirstOrDefault(v => !( v is DBNull ));
                tipos[i] = declarado.Contains("BIT") || valor is bool ? (byte)0x68
                    : declarado.Contains("INT") || valor is long || valor is int ? (byte)0x26 : (byte)0xE7;
                w.Write(0);
                w.Write((ushort)0x0001);
                w.Write(tipos[i]);
                if ( tipos[i] == 0xE7 )
                {
                    // Every non-integer column goes out as NVARCHAR of 8000 bytes with one fixed
                    // collation, so dates and decimals reach the client as strings; SQL Server
                    // reports each column's real type, length and collation.
                    w.Write((ushort)8000);
                    w.Write(collation);
                }
                else
                {
                    // Integers are always declared and sent as 4-byte INTN, whatever their
                    // declared size; SQL Server sends bigint columns as 8 bytes.
                    w.Write((byte)( tipos[i] == 0x68 ? 1 : 4 ));
                }
                w.Write((byte)reader.GetName(i).Length);
                w.Write(reader.GetName(i).ToCharArray());
            }
            foreach ( var fila in filas )
            {
                w.Write((byte)0xD1);
                for ( int i = 0; i < fila.Length; i++ )
                {
                    if ( tipos[i] == 0xE7 )
                    {
                        var texto = fila[i] is DBNull ? null : Encoding.Unicode.GetBytes(Convert.ToString(fila[i]));
                        w.Write((ushort)( texto?.Length ?? 0xFFFF ));
                        w.Write(texto ?? new byte[0]);
                    }
                    else if ( fila[i] is DBNull )
                    {
                        w.Write((byte)0);
                    }
                    else if ( tipos[i] == 0x68 )
                    {
                        w.Write((byte)1);
                        w.Write(Convert.ToBoolean(fila[i]));
                    }
                    else
                    {
                        w.Write((byte)4);
                        w.Write(Convert.ToInt32(fila[i]));
                    }
                }
            }
            Done(w, rpc ? (byte)0xFF : (byte)0xFD, 0x11, 0xC1, filas.Count);
        }

        private static void EnvChange(BinaryWriter w, byte tipo, byte[] nuevo, byte[] viejo)
        {
            w.Write((byte)0xE3);
            w.Write((ushort)( 3 + nuevo.Length + viejo.Length ));
            w.Write(tipo);
            w.Write((byte)nuevo.Length);
            w.Write(nuevo);
            w.Write((byte)viejo.Length);
            w.Write(viejo);
        }

        private static void Done(BinaryWriter w, byte token, ushort estado, ushort comando, long filas)
        {
            w.Write(token);
            w.Write(estado);
            w.Write(comando);
            w.Write(filas);
        }

        private static void Error(BinaryWriter w, string mensaje, bool rpc)
        {
            w.Write((byte)0xAA);
            w.Write((ushort)( 4 + 1 + 1 + 2 + mensaje.Length * 2 + 1 + 1 + 4 ));
            // Every failure is reported as error 50000, severity 16, with SQLite's message text,
            // whereas SQL Server gives each error its own number and message.
            w.Write(50000);
            w.Write((byte)1);
            w.Write((byte)16);
            w.Write((ushort)mensaje.Length);
            w.Write(mensaje.ToCharArray());
            w.Write((byte)0);
            w.Write((byte)0);
            w.Write(0);
            Done(w, rpc ? (byte)0xFE : (byte)0xFD, 0x02, 0, 0);
        }
    }
}
