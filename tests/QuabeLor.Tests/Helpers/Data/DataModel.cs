/*
 * Sets up the ORM model the data tests use: a MySQL-family context plus soft-deletable entities
 * and a plain view model. Open runs the table DDL once per process and then hands back a new
 * context. Every soft delete by item, id or list becomes UpdateProperties setting deleted to true
 * on the listed ids. The where-clause overload is the exception and writes the column with raw
 * SQL. All entities resolve their context to one static shared instance, while Open gives the
 * tests separate ones.
 */
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.DataObjects.MySQL;
using QuabeLor.Core.Interfaces;
using QuabeLor.Core.Types;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuabeLor.Tests.Helpers.Data
{
    /// <summary>The application's part of the ORM, as an application writes it: a MariaDB context and two entities.</summary>
    public class DtContext : MySQLObjectContext
    {
        /// <summary>
        /// QL_DB_CONN, when set, replaces the built-in local connection string.
        /// </summary>
        public static readonly string Conn = Environment.GetEnvironmentVariable("QL_DB_CONN")
            ?? "Server=127.0.0.1;Port=3310;Database=quabelor;Uid=quabelor;Pwd=quabelor;SslMode=None;AllowPublicKeyRetrieval=true";

        public DtContext() : base(Conn, DefaultLogger.Instance) { }

        /// <summary>
        /// Static, so the DDL runs once per process. It is set only after Execute returns, so a
        /// failed create is tried again on the next Open.
        /// </summary>
        static bool created;

        public static DtContext Open()
        {
            var db = new DtContext();
            if (!created)
            {
                // IF NOT EXISTS makes the create harmless against a database that already has the
                // tables. Each table has the deleted, USR, PC and UPD columns DtEntity maps.
                db.Execute(@"CREATE TABLE IF NOT EXISTS dt_grupo (ID BIGINT AUTO_INCREMENT PRIMARY KEY, Nome VARCHAR(100) NOT NULL,
                               deleted TINYINT(1) NOT NULL DEFAULT 0, USR BIGINT NULL, PC BIGINT NULL, UPD DATETIME NULL);
                             CREATE TABLE IF NOT EXISTS dt_cliente (ID BIGINT AUTO_INCREMENT PRIMARY KEY, Nome VARCHAR(100) NOT NULL, Idade INT NOT NULL,
                               IDGrupo BIGINT NULL, deleted TINYINT(1) NOT NULL DEFAULT 0, USR BIGINT NULL, PC BIGINT NULL, UPD DATETIME NULL);
                             CREATE TABLE IF NOT EXISTS dt_nota (ID BIGINT AUTO_INCREMENT PRIMARY KEY, Texto VARCHAR(100) NOT NULL,
                               deleted TINYINT(1) NOT NULL DEFAULT 0, USR BIGINT NULL, PC BIGINT NULL, UPD DATETIME NULL);");
                created = true;
            }
            return db;
        }

        /// <summary>
        /// Fixed user and PC numbers, 7 and 3, returned whenever the base context asks for them.
        /// </summary>
        protected override long GetUSR() { return 7; }

        protected override long GetPC() { return 3; }

        /// <summary>
        /// Item to key through the adapter cache, then key to a one-element list, then
        /// UpdateProperties with deleted = true.
        /// </summary>
        public override Result SoftDelete<T>(T item) { return SoftDelete<T>(AdapterCache.Instance.Get<T>().GetKey(item)); }

        public override Result SoftDelete<T>(long id) { return SoftDeleteRange<T>(new List<long> { id }); }

        public override Result SoftDelete<T>(string where, object parameters = null)
        {
            // The table name comes from the type's mapping and the where text is appended as
            // given. Ok with an empty message is returned however many rows matched.
            Execute("UPDATE " + Helper.GetTableName(typeof(T)) + " SET deleted=1 WHERE " + where, parameters);
            return Result.NewOk("");
        }

        /// <summary>
        /// Keys are read through the same adapter as the single-item overload, so items and ids end
        /// on the same path.
        /// </summary>
        public override Result SoftDeleteRange<T>(IEnumerable<T> range) { return SoftDeleteRange<T>(range.Select(AdapterCache.Instance.Get<T>().GetKey).ToList()); }

        public override Result SoftDeleteRange<T>(List<long> ids) { return UpdateProperties<T>(new { deleted = true }, ids.ToArray()); }
    }

    /// <summary>
    /// Base of the test entities: ID is the key, and the soft-delete and audit columns match those
    /// created in Open.
    /// </summary>
    public abstract class DtEntity : Entity, IEntitySige
    {
        [Key]
        public override long ID { get; set; }
        public bool deleted { get; set; }
        public long? USR { get; set; }
        public long? PC { get; set; }
        public DateTime? UPD { get; set; }

        // References hold their context weakly: it must outlive them.
        static readonly DtContext Shared = new DtContext();

        /// <summary>
        /// There is one static field in this non-generic base, so every instance of every subclass
        /// uses the same context.
        /// </summary>
        protected override GenericObjectContext GetContext() { return Shared; }
    }

    [Table("dt_grupo")]
    public class DtGrupo : DtEntity
    {
        public string Nome { get; set; }

        /// <summary>
        /// A reverse reference: the clients whose IDGrupo column holds this group's key.
        /// </summary>
        public ReferenceList<DtCliente> Clientes { get { return RefList<DtCliente>("IDGrupo"); } }

        public override Result IsValid() { return Result.NewOk(""); }
    }

    [Table("dt_cliente")]
    public class DtCliente : DtEntity
    {
        public string Nome { get; set; }
        public int Idade { get; set; }
        public long? IDGrupo { get; set; }

        /// <summary>
        /// Follows this client's IDGrupo to its group. A null IDGrupo means no group.
        /// </summary>
        public Reference<DtGrupo> Grupo { get { return Ref<DtGrupo>("IDGrupo"); } }

        /// <summary>
        /// A null or empty Nome fails validation. Idade and IDGrupo are not checked.
        /// </summary>
        public override Result IsValid() { return string.IsNullOrEmpty(Nome) ? Result.Error("O nome é obrigatório") : Result.NewOk(""); }
    }

    [Table("dt_nota")]
    public class DtNota : DtEntity
    {
        public string Texto { get; set; }

        public override Result IsValid() { return Result.NewOk(""); }
    }

    /// <summary>
    /// A plain projection with a key: it has no table attribute and does not derive from DtEntity.
    /// </summary>
    public class DtClienteVM
    {
        [Key]
        public long ID { get; set; }
        public string Nome { get; set; }
        public int Idade { get; set; }
    }
}
