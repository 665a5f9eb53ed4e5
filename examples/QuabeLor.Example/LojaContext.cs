/*
 * MariaDB object context for the example. Registar runs its setup once per process under a lock:
 * it points CommonServices.GetObjectContext at new LojaContext instances and creates both tables
 * when absent. The soft-delete overloads that take items or ids end in UpdateProperties setting
 * deleted to true. The overload that takes a where clause issues its own UPDATE.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using QuabeLor.Core;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.DataObjects.MySQL;
using QuabeLor.Core.Types;

namespace QuabeLor.Example
{
    /// <summary>
    /// O contexto da aplicação sobre MariaDB (connection string «QuabeLor» do Web.config).
    /// </summary>
    public class LojaContext : MySQLObjectContext
    {
        public LojaContext() : base(ConfigurationManager.ConnectionStrings["QuabeLor"].ConnectionString, DefaultLogger.Instance) { }

        /// <summary>
        /// Shared by every controller's static constructor, so setup runs once even when several of
        /// them run at the same time.
        /// </summary>
        private static readonly object sync = new object();
        private static bool registado;

        /// <summary>
        /// Define o contexto da aplicação (CommonServices.GetObjectContext) e cria as tabelas; uma vez.
        /// </summary>
        public static void Registar()
        {
            lock (sync)
            {
                if (registado)
                    return;
                CommonServices.GetObjectContext = () => new LojaContext();
                using (var db = new LojaContext())
                    db.Execute(@"CREATE TABLE IF NOT EXISTS loja_produto (ID BIGINT AUTO_INCREMENT PRIMARY KEY, Nome VARCHAR(100) NOT NULL,
                                 Preco DECIMAL(10,2) NOT NULL, Promocao TINYINT(1) NOT NULL DEFAULT 0, Desconto DECIMAL(10,2) NULL,
                                 deleted TINYINT(1) NOT NULL DEFAULT 0, USR BIGINT NULL, PC BIGINT NULL, UPD DATETIME NULL);
                                 CREATE TABLE IF NOT EXISTS loja_notificacao (ID BIGINT AUTO_INCREMENT PRIMARY KEY, FileName VARCHAR(200) NOT NULL,
                                 `Group` VARCHAR(100) NOT NULL, Name VARCHAR(100) NOT NULL)");
                // Set only after the CREATE statements succeed; if they throw, the next Registar
                // call repeats the whole setup.
                registado = true;
            }
        }

        protected override long GetUSR() => 1;
        protected override long GetPC() => 1;

        /// <summary>
        /// Item overloads read the key through the cached adapter and pass it down to the id-list
        /// overload, so SoftDelete(7) becomes UpdateProperties(new { deleted = true }, [7]).
        /// </summary>
        public override Result SoftDelete<T>(T item) => SoftDelete<T>(AdapterCache.Instance.Get<T>().GetKey(item));
        public override Result SoftDelete<T>(long id) => SoftDeleteRange<T>(new List<long> { id });
        public override Result SoftDelete<T>(string where, object pars = null)
        {
            // The where text goes into the statement as given, with pars supplying its parameters;
            // Ok is returned after Execute no matter how many rows changed.
            Execute("UPDATE " + Helper.GetTableName(typeof(T)) + " SET deleted=1 WHERE " + where, pars);
            return Result.NewOk("");
        }
        public override Result SoftDeleteRange<T>(IEnumerable<T> items) => SoftDeleteRange<T>(items.Select(AdapterCache.Instance.Get<T>().GetKey).ToList());
        public override Result SoftDeleteRange<T>(List<long> ids) => UpdateProperties<T>(new { deleted = true }, ids.ToArray());
    }
}
