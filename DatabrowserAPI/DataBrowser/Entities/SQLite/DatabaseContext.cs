/*
 * OnModelCreating declares the keys that EF Core cannot infer by convention, a unique node code,
 * the foreign key from view to node, and a lookup index for the cache. Because TransatableItem
 * auto-includes its values, loading a node, hub or view brings each of its texts in every
 * language.
 */
namespace DataBrowser.Entities.SQLite
{
    using DataBrowser.Domain.Entities.DataflowDataCaches;
    using DataBrowser.Domain.Entities.Hubs;
    using DataBrowser.Domain.Entities.Nodes;
    using DataBrowser.Domain.Entities.TransatableItems;
    using DataBrowser.Domain.Entities.ViewTemplates;
    using Microsoft.EntityFrameworkCore;

    // The DataBrowser data: nodes with their extras, hubs, view templates with the nodes they are
    // shared on, their texts, and the index of the dataflow data cache. Texts, extras and shared
    // nodes are always loaded with their owner.
    public class DatabaseContext : DbContext
    {
        public DatabaseContext(DbContextOptions<DatabaseContext> options)
            : base(options)
        {
        }

        public DbSet<Node> Nodes { get; set; }
        public DbSet<Hub> Hubs { get; set; }
        public DbSet<ViewTemplate> ViewTemplates { get; set; }
        public DbSet<DataflowDataCacheInfo> DataflowDataCaches { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            base.OnModelCreating(modelBuilder);

            // Neither value type has an Id property, so EF needs its key declared here. Each item
            // has at most one value per language, and a second value for the same language is
            // rejected.
            modelBuilder.Entity<TransatableItemValue>().HasKey(v => new { v.TransatableItemId, v.Language });
            modelBuilder.Entity<TransatableItem>().Navigation(t => t.TransatableItemValues).AutoInclude();

            modelBuilder.Entity<Node>(node =>
            {
                // Saving a second node with a code that already exists fails.
                node.HasIndex(n => n.Code).IsUnique();
                node.Navigation(n => n.Title).AutoInclude();
                node.Navigation(n => n.Description).AutoInclude();
                node.Navigation(n => n.Slogan).AutoInclude();
                node.Navigation(n => n.DecimalSeparator).AutoInclude();
                node.Navigation(n => n.Extras).AutoInclude();
            });
            // Without this line, a node's extras would load without their texts.
            modelBuilder.Entity<Extra>().Navigation(e => e.TransatableItem).AutoInclude();

            modelBuilder.Entity<Hub>(hub =>
            {
                hub.Navigation(h => h.Title).AutoInclude();
                hub.Navigation(h => h.Description).AutoInclude();
                hub.Navigation(h => h.Slogan).AutoInclude();
                hub.Navigation(h => h.Disclaimer).AutoInclude();
            });

            // A view can be shared on a given node only once.
            modelBuilder.Entity<ViewTemplateSharedNode>().HasKey(s => new { s.ViewTemplateId, s.NodeId });
            modelBuilder.Entity<ViewTemplate>(view =>
            {
                // ViewTemplate has no Node navigation, so this declares the relation by itself:
                // NodeFK must match an existing NodeId.
                view.HasOne<Node>().WithMany().HasForeignKey(v => v.NodeFK);
                view.Navigation(v => v.Title).AutoInclude();
                view.Navigation(v => v.DecimalSeparator).AutoInclude();
                view.Navigation(v => v.SharedOnNodes).AutoInclude();
            });

            // The index covers the usual lookup columns. It is not unique, so several entries can
            // share a node, dataflow and language and differ, for example, by CriteriaKey.
            modelBuilder.Entity<DataflowDataCacheInfo>().HasIndex(c => new { c.NodeId, c.DataflowId, c.Language });
        }
    }
}
