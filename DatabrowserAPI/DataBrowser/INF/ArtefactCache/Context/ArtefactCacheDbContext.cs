/*
 * The Artefact helper gives each of the five artefact tables a required ArtefactId, a unique index
 * on (NodeId, ArtefactId) and an owned BlobArtefactData stored in its own table. A Dsd is linked
 * to Codelists and ConceptSchemes through many-to-many join tables. Dataflow's Dsd and
 * HierarchicalCodelist's Codelists are left to EF conventions.
 */
namespace DataBrowser.INF.ArtefactCache.Context
{
    using DataBrowser.INF.ArtefactCache.Model;
    using Microsoft.EntityFrameworkCore;

    // Cache of the SDMX artefacts read from the nodes, one row per node and artefact id, with the
    // artefact in a separate "_Data" table. Navigations load lazily.
    public class ArtefactCacheDbContext : DbContext
    {
        public ArtefactCacheDbContext(DbContextOptions<ArtefactCacheDbContext> options)
            : base(options)
        {
        }

        public DbSet<Codelist> Codelists { get; set; }
        public DbSet<ConceptScheme> ConceptSchemes { get; set; }
        public DbSet<Dataflow> Dataflows { get; set; }
        public DbSet<Dsd> Dsds { get; set; }
        public DbSet<HierarchicalCodelist> HierarchicalCodelists { get; set; }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // Lazy-loading proxies require virtual navigations, which the model classes declare.
            // Touching one such as Dsds runs its own query while the context is still alive.
            optionsBuilder.UseLazyLoadingProxies();
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            base.OnModelCreating(modelBuilder);
            Artefact<Codelist>(modelBuilder, "Codelists");
            Artefact<ConceptScheme>(modelBuilder, "ConceptSchemes");
            Artefact<Dataflow>(modelBuilder, "Dataflows");
            Artefact<Dsd>(modelBuilder, "Dsds");
            Artefact<HierarchicalCodelist>(modelBuilder, "HierarchicalCodelists");
            modelBuilder.Entity<Dsd>().HasMany(d => d.Codelists).WithMany(c => c.Dsds);
            modelBuilder.Entity<Dsd>().HasMany(d => d.ConceptSchemes).WithMany(c => c.Dsds);
        }

        private static void Artefact<T>(ModelBuilder modelBuilder, string table)
            where T : class
        {
            modelBuilder.Entity<T>(b =>
            {
                b.Property<string>("ArtefactId").IsRequired();
                // The same artefact id may appear on two nodes, but it may appear only once for
                // each node.
                b.HasIndex("NodeId", "ArtefactId").IsUnique();
                b.OwnsOne<BlobArtefactData>("Data", d =>
                {
                    // The blob goes into a separate table, for example "Codelists_Data". Owned
                    // types load together with their owner, so a query of Codelists also reads
                    // that table.
                    d.ToTable(table + "_Data");
                    // The data row's Id is both its key and its link to the owner's Id, which
                    // makes the relation one-to-one.
                    d.WithOwner().HasForeignKey("Id");
                    d.HasKey("Id");
                });
                // Every artefact row must have its Data.
                b.Navigation("Data").IsRequired();
            });
        }
    }
}
