/*
 * Wraps one open SqlConnection and a single open transaction, and passes every Dapper query and
 * command through that transaction so all database work shares it. The constructor opens the
 * connection and begins the first transaction, so queries can run as soon as the object exists.
 * GuardarCambios commits the current work and immediately starts a fresh transaction on the same
 * connection, so callers can keep issuing statements afterwards. Dispose releases the transaction
 * and then the connection; this class commits work only inside GuardarCambios.
 */
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace Alpha.ProcesoExcelSufijos.DA
{
    public class ContextoDb : IDisposable
    {
        private readonly SqlConnection connection;
        private SqlTransaction transaction; // Se guarda esto con el fin de poder asociar todas las operaciones de la BD a la misma transacción
        /// <summary>
        /// Opening and beginning the transaction here means a bad connection string or unreachable
        /// server throws at construction, before any query is attempted.
        /// </summary>
        public ContextoDb(string connectionString)
        {
            connection = new SqlConnection(connectionString);
            connection.Open();
            transaction = connection.BeginTransaction();
        }

        public IEnumerable<dynamic> Query(string sql, object param = null, bool buffered = true, int? commandTimeout = null, CommandType? commandType = null)
        {
            return SqlMapper.Query(connection, sql, param, transaction, buffered, commandTimeout, commandType);
        }

        public IEnumerable<T> Query<T>(string sql, object param = null, bool buffered = true, int? commandTimeout = null, CommandType? commandType = null)
        {
            return SqlMapper.Query<T>(connection, sql, param, transaction, buffered, commandTimeout, commandType);
        }

        /// <summary>
        /// The buffered argument keeps the signature uniform with Query but is not forwarded;
        /// Dapper's QueryFirst throws when the query returns no rows.
        /// </summary>
        public T QueryFirst<T>(string sql, object param = null, bool buffered = true, int? commandTimeout = null, CommandType? commandType = null)
        {
            return SqlMapper.QueryFirst<T>(connection, sql, param, transaction, commandTimeout, commandType);
        }

        /// <summary>
        /// Returns null instead of throwing when the query yields no rows; extra rows are ignored.
        /// </summary>
        public dynamic QueryFirstOrDefault(string sql, object param = null, bool buffered = true, int? commandTimeout = null, CommandType? commandType = null)
        {
            return SqlMapper.QueryFirstOrDefault(connection, sql, param, transaction, commandTimeout, commandType);
        }

        public T QueryFirstOrDefault<T>(string sql, object param = null, bool buffered = true, int? commandTimeout = null, CommandType? commandType = null)
        {
            return SqlMapper.QueryFirstOrDefault<T>(connection, sql, param, transaction, commandTimeout, commandType);
        }

        /// <summary>
        /// The GridReader yields result sets in the order the SQL produces them, all read under the
        /// shared transaction.
        /// </summary>
        public SqlMapper.GridReader QueryMultiple(string sql, object param = null, int? commandTimeout = null, CommandType? commandType = null)
        {
            return SqlMapper.QueryMultiple(connection, sql, param, transaction, commandTimeout, commandType);
        }

        /// <summary>
        /// Returns the affected row count reported by the server for the statement.
        /// </summary>
        public int Execute(string sql, object param = null, int? commandTimeout = null, CommandType? commandType = null)
        {
            return SqlMapper.Execute(connection, sql, param, transaction, commandTimeout, commandType);
        }

        /// <summary>
        /// Realiza un commit de la transacción actual y comienza una nueva transacción.
        /// Si el commit falla, se hace rollback y se relanza la excepción.
        /// </summary>
        public void GuardarCambios()
        {
            // Commit is attempted first; if it throws, Rollback runs and the original exception
            // propagates, leaving the same transaction object in the field.
            try
            {
                transaction.Commit();
            }
            catch(Exception)
            {
                transaction.Rollback();
                throw;
            }
            // The finished transaction is disposed and a new one begun only after a successful
            // commit, so later Query and Execute calls still have a live transaction to attach to.
            transaction.Dispose();
            transaction = connection.BeginTransaction();
        }

        #region IDisposable Support
        /// <summary>
        /// Guards against running the cleanup twice, so repeated Dispose calls do nothing after the
        /// first.
        /// </summary>
        private bool disposedValue = false;
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    // The transaction is disposed before the connection it belongs to.
                    transaction.Dispose();
                    connection.Dispose();
                }
                disposedValue = true;
            }
        }
        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
    }
}
