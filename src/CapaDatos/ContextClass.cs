/*
 * Defines the Entity Framework 6 context for the application's database, along with an initializer
 * and the migration settings tied to it. Building a ValvatroEntities opens the database named
 * through the static ConnectionName. The constructor itself makes sure the configuraciones table
 * holds its eleven default Llave Software rows. When the database already exists but DetectChanges
 * throws, the user is asked to allow an update: yes registers automatic migrations through
 * ValvatroConfiguration, and no ends the process. ConnectionName must therefore be set before the
 * first context is created.
 */
using Lego.CapaEntidades;
using Lego.CapaHelpers;
using System;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.Linq;
using System.Windows.Forms;

namespace Lego.CapaDatos
{
    /// <summary>
    /// Holds the context, the initializer and the migration configuration as nested types, so other
    /// code reaches them as ContextClass.ValvatroEntities and so on.
    /// </summary>
    public class ContextClass
    {
        /// <summary>
        /// Each instance is meant as a short-lived unit of work. Callers such as DatosSp create one
        /// inside a using block per operation, and every construction repeats the existence check
        /// and seeding below.
        /// </summary>
        public class ValvatroEntities : DbContext
        {
            /// <summary>
            /// Set this before the first ValvatroEntities is built. The base constructor uses it to get
            /// the connection string.
            /// </summary>
            public static string ConnectionName { get; set; }
            /// <summary>
            /// Every DbSet here is part of the model. Entity types without a ToTable call in
            /// OnModelCreating get the table name that EF conventions derive from the class name.
            /// </summary>
            public DbSet<Auditoria> auditorias { get; set; }
            public DbSet<PLU> plu { get; set; }
            public DbSet<NombreCampos> nombrecampos { get; set; }
            public DbSet<Equipo> equipos { get; set; }
            public DbSet<AuditoriaEjes> auditoriasejes { get; set; }
            public DbSet<AuditoriaCampos> auditoriascampos { get; set; }
            public DbSet<Configuraciones> configuraciones { get; set; }
            public DbSet<Receta> receta { get; set; }
            public DbSet<NombreSP> NombreSP { get; set; }
            public DbSet<Lado> lados { get; set; }
            public DbSet<Operador> operadores { get; set; }
            public DbSet<Departamentos> departamentos { get; set; }
            /// <summary>
            /// Only these seven entities get explicit table names, and changing one of these
            /// strings points the entity at a different table.
            /// </summary>
            protected override void OnModelCreating(DbModelBuilder modelBuilder)
            {
                base.OnModelCreating(modelBuilder);
                modelBuilder.Entity<Auditoria>().ToTable("Auditorias");
                modelBuilder.Entity<CapaEntidades.NombreCampos>().ToTable("NombreCampos");
                modelBuilder.Entity<CapaEntidades.Equipo>().ToTable("Equipos");
                modelBuilder.Entity<CapaEntidades.PLU>().ToTable("PLU");
                modelBuilder.Entity<CapaEntidades.Configuraciones>().ToTable("Configuraciones");
                modelBuilder.Entity<CapaEntidades.Receta>().ToTable("Receta");
                modelBuilder.Entity<CapaEntidades.NombreSP>().ToTable("NombreSP");
            }
            /// <summary>
            /// ConnectionName and the key go through Cipher.GetConnStr, and the result is handed to
            /// DbContext(string), which accepts either a full connection string or a
            /// connection-string name. If ConnectionName is still unset, the lookup receives null.
            /// </summary>
            public ValvatroEntities() : base(Cipher.GetConnStr(ConnectionName, "CONNECTION_KEY_PLACEHOLDER"))
            {
                // Change tracking, lazy loading and proxies are all on. Lazy loading of navigation
                // properties works only through the proxies, so turning ProxyCreationEnabled off
                // would also stop lazy loading.
                this.Configuration.AutoDetectChangesEnabled = true;
                this.Configuration.LazyLoadingEnabled = true;
                this.Configuration.ProxyCreationEnabled = true;

                // Exists only checks and does not create anything. The database is created by the
                // context's initializer on the first query, which here is the configuraciones
                // check just below.
                if (!Database.Exists())
                {
                    // The anonymous projection does not change the result, because Any is true as
                    // soon as one row exists. Seeding therefore happens only into an empty table,
                    // and a partial set of rows is never completed.
                    if (!configuraciones.Select(u => new { u.Id, u.Campo, u.Valor, u.Seccion, u.Indice, u.Descripcion, u.Observaciones }).Any())
                    {
                        // These are the eleven Llave Software defaults. The same list is repeated
                        // in the update branch below, so a change here has to be made there too.
                        configuraciones.Add(new Configuraciones { Id = 1, Campo = "Activado", Valor = "False", Seccion = "Llave Software", Indice = "", Descripcion = "Booleano que determina si el sistema se encuentra activado.", Observaciones = "" });
                        configuraciones.Add(new Configuraciones { Id = 2, Campo = "Instalado", Valor = "True", Seccion = "Llave Software", Indice = "", Descripcion = "Booleano que determina si el sistema se encuentra instalado.", Observaciones = "" });
                        configuraciones.Add(new Configuraciones { Id = 3, Campo = "CodigoActivacion", Valor = "", Seccion = "Llave Software", Indice = "", Descripcion = "Código definitivo de la activación.", Observaciones = "" });
                        configuraciones.Add(new Configuraciones { Id = 4, Campo = "Permanente", Valor = "False", Seccion = "Llave Software", Indice = "", Descripcion = "Booleano que determina si la licencia no tiene fecha de caducidad.", Observaciones = "" });
                        configuraciones.Add(new Configuraciones { Id = 5, Campo = "DiasPrueba", Valor = "90", Seccion = "Llave Software", Indice = "", Descripcion = "Cantidad de días de validez de la versión de prueba.", Observaciones = "" });
                        // DateTime.Now.ToString() uses the current culture's format, so this value
                        // and UltimoIngreso have to be parsed later with a compatible culture.
                        configuraciones.Add(new Configuraciones { Id = 6, Campo = "FechaInstalacion", Valor = DateTime.Now.ToString(), Seccion = "Llave Software", Indice = "", Descripcion = "Fecha de instalación del Software.", Observaciones = "" });
                        configuraciones.Add(new Configuraciones { Id = 7, Campo = "FechaActivacion", Valor = "", Seccion = "Llave Software", Indice = "", Descripcion = "Fecha de Activación de la Licencia.", Observaciones = "" });
                        configuraciones.Add(new Configuraciones { Id = 8, Campo = "UltimoIngreso", Valor = DateTime.Now.ToString(), Seccion = "Llave Software", Indice = "", Descripcion = "Fecha del último login a la aplicación.", Observaciones = "" });
                        configuraciones.Add(new Configuraciones { Id = 9, Campo = "ValidezActivacion", Valor = "", Seccion = "Llave Software", Indice = "", Descripcion = "Cantidad de días de validez de la Licencia.", Observaciones = "" });
                        configuraciones.Add(new Configuraciones { Id = 10, Campo = "CodigoInstalacion", Valor = "", Seccion = "Llave Software", Indice = "", Descripcion = "Código de la instancia de Software en la PC.", Observaciones = "" });
                        configuraciones.Add(new Configuraciones { Id = 11, Campo = "Notificacion", Valor = "True", Seccion = "Llave Software", Indice = "", Descripcion = "Booleano que determina si se muestra o no la ventana de activación pendiente.", Observaciones = "" });

                        // One SaveChanges writes all eleven rows in a single transaction, so
                        // either all the defaults are stored or none are.
                        SaveChanges();
                    }
                }
                else
                {
                    // DetectChanges is used as a probe. Any exception it throws is taken to mean
                    // the schema must be brought up to date, and the exception itself is
                    // discarded.
                    try
                    {
                        this.ChangeTracker.DetectChanges();
                    }
                    catch
                    {
                        // Yes registers migrations. No ends the process at once with exit code 0,
                        // so nothing after this if runs in that case.
                        if (MessageBox.Show("Se actualizará la base de datos, ¿desea continuar?", "¡Atención!", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                        {
                            // This only registers the migration initializer for the ValvatroEntities
                            // type. The migration runs on the next use of the context, which is
                            // the configuraciones query below.
                            Database.SetInitializer<ValvatroEntities>(new MigrateDatabaseToLatestVersion<ValvatroEntities, ValvatroConfiguration>());
                        }
                        else
                        {
                            Environment.Exit(0);
                        }

                        // This is reached only after Yes. This query is the first use of the
                        // context, so it runs the migration registered above, and then an empty
                        // table is seeded with the same defaults as in the other branch.
                        if (!configuraciones.Select(u => new { u.Id, u.Campo, u.Valor, u.Seccion, u.Indice, u.Descripcion, u.Observaciones }).Any())
                        {
                            configuraciones.Add(new Configuraciones { Id = 1, Campo = "Activado", Valor = "False", Seccion = "Llave Software", Indice = "", Descripcion = "Booleano que determina si el sistema se encuentra activado.", Observaciones = "" });
                            configuraciones.Add(new Configuraciones { Id = 2, Campo = "Instalado", Valor = "True", Seccion = "Llave Software", Indice = "", Descripcion = "Booleano que determina si el sistema se encuentra instalado.", Observaciones = "" });
                            configuraciones.Add(new Configuraciones { Id = 3, Campo = "CodigoActivacion", Valor = "", Seccion = "Llave Software", Indice = "", Descripcion = "Código definitivo de la activación.", Observaciones = "" });
                            configuraciones.Add(new Configuraciones { Id = 4, Campo = "Permanente", Valor = "False", Seccion = "Llave Software", Indice = "", Descripcion = "Booleano que determina si la licencia no tiene fecha de caducidad.", Observaciones = "" });
                            configuraciones.Add(new Configuraciones { Id = 5, Campo = "DiasPrueba", Valor = "90", Seccion = "Llave Software", Indice = "", Descripcion = "Cantidad de días de validez de la versión de prueba.", Observaciones = "" });
                            configuraciones.Add(new Configuraciones { Id = 6, Campo = "FechaInstalacion", Valor = DateTime.Now.ToString(), Seccion = "Llave Software", Indice = "", Descripcion = "Fecha de instalación del Software.", Observaciones = "" });
                            configuraciones.Add(new Configuraciones { Id = 7, Campo = "FechaActivacion", Valor = "", Seccion = "Llave Software", Indice = "", Descripcion = "Fecha de Activación de la Licencia.", Observaciones = "" });
                            configuraciones.Add(new Configuraciones { Id = 8, Campo = "UltimoIngreso", Valor = DateTime.Now.ToString(), Seccion = "Llave Software", Indice = "", Descripcion = "Fecha del último login a la aplicación.", Observaciones = "" });
                            configuraciones.Add(new Configuraciones { Id = 9, Campo = "ValidezActivacion", Valor = "", Seccion = "Llave Software", Indice = "", Descripcion = "Cantidad de días de validez de la Licencia.", Observaciones = "" });
                            configuraciones.Add(new Configuraciones { Id = 10, Campo = "CodigoInstalacion", Valor = "", Seccion = "Llave Software", Indice = "", Descripcion = "Código de la instancia de Software en la PC.", Observaciones = "" });
                            configuraciones.Add(new Configuraciones { Id = 11, Campo = "Notificacion", Valor = "True", Seccion = "Llave Software", Indice = "", Descripcion = "Booleano que determina si se muestra o no la ventana de activación pendiente.", Observaciones = "" });

                            SaveChanges();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates the database only when it is missing. Seed adds nothing beyond the base
        /// behaviour, so default rows come from the ValvatroEntities constructor instead.
        /// </summary>
        internal class ValvatroNewDatabaseInicializator : CreateDatabaseIfNotExists<ValvatroEntities>
        {
            protected override void Seed(ValvatroEntities context)
            {
                base.Seed(context);
            }
        }

        internal class ValvatroConfiguration : DbMigrationsConfiguration<ValvatroEntities>
        {
            public ValvatroConfiguration()
            {
                // Automatic migrations apply model changes without migration classes. Allowing
                // data loss lets them drop columns or tables that still hold data once the model
                // no longer has them.
                AutomaticMigrationsEnabled = true;
                AutomaticMigrationDataLossAllowed = true;
            }
        }
    }
}
