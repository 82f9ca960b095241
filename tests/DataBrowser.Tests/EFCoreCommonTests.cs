/*
 * Builds a SQLite-backed DbContext inside the test that maps one entity with the lower-case
 * converters and the StoragePathInjector interceptor. The test saves two entries with one context
 * and reads them back with a fresh one. It then checks that the strings come back in lower case,
 * that a null label stays null, and that every loaded entity gets the context's storage path. It
 * also checks that the comparers treat case-only edits as no change.
 */
namespace DataBrowser.Tests
{
    using System.IO;
    using System.Linq;
    using Databrowser.API.EFCoreCommon.Configuration.Converters;
    using Databrowser.API.EFCoreCommon.Interceptors;
    using Databrowser.API.EFCoreCommon.Interfaces;
    using Databrowser.API.EFCoreCommon.Model.Interfaces;
    using Microsoft.EntityFrameworkCore;
    using Xunit;

    // The shared EF Core helpers of 003 that no program calls yet: the lower-case converters and
    // the storage path handed to loaded entities.
    public class EFCoreCommonTests
    {
        /// <summary>
        /// Implements IInjectStoragePath so the interceptor can set StoragePath on each loaded
        /// instance.
        /// </summary>
        public class Entry : IInjectStoragePath
        {
            public int Id { get; set; }
            public string Code { get; set; }
            public string? Label { get; set; }
            public string StoragePath { get; set; }
        }

        /// <summary>
        /// Implements IStoragePathSource. Its StoragePath is the folder holding the database file,
        /// which is the value the test expects on every loaded Entry.
        /// </summary>
        private class EntryContext : DbContext, IStoragePathSource
        {
            private readonly string _file;
            public EntryContext(string file) => _file = file;
            public string StoragePath => Path.GetDirectoryName(_file);
            public DbSet<Entry> Entries => Set<Entry>();

            protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder) =>
                optionsBuilder.UseSqlite($"Data Source={_file}").AddInterceptors(new StoragePathInjector());

            protected override void OnModelCreating(ModelBuilder modelBuilder)
            {
                // StoragePath is not a column, so its value can come only from the interceptor.
                modelBuilder.Entity<Entry>().Ignore(e => e.StoragePath);
                // The converter writes Code in lower case. The comparer makes values that differ
                // only in case compare equal, which is what keeps the edit at the end from
                // counting as a change.
                modelBuilder.Entity<Entry>().Property(e => e.Code).HasConversion(new ToLowerConverter(), new ToLowerComparer());
                // The nullable pair does the same for Label and leaves null unchanged, as the
                // second entry shows.
                modelBuilder.Entity<Entry>().Property(e => e.Label).HasConversion(new ToLowerNullableConverter(), new ToLowerNullableComparer());
            }
        }

        [Fact]
        public void ConvertersStoreLowerCase_AndLoadedEntitiesGetTheStoragePath()
        {
            // A new temporary folder per run, so EnsureCreated always builds a new file.
            string file = Path.Combine(Directory.CreateTempSubdirectory().FullName, "entries.db");
            using (var context = new EntryContext(file))
            {
                context.Database.EnsureCreated();
                context.Entries.AddRange(new Entry { Code = "ITC", Label = "Nord" }, new Entry { Code = "ITF" });
                context.SaveChanges();
            }

            // A second context ensures the entries are materialized from the database. The read
            // values therefore show the converted strings and the injected path, not the instances
            // tracked by the first context.
            using (var context = new EntryContext(file))
            {
                var entries = context.Entries.OrderBy(e => e.Id).ToList();
                Assert.Equal(new[] { "itc", "itf" }, entries.Select(e => e.Code));
                Assert.Equal(new[] { "nord", null }, entries.Select(e => e.Label));
                Assert.All(entries, e => Assert.Equal(Path.GetDirectoryName(file), e.StoragePath));
                // Case-only changes are not tracked as modifications.
                entries[0].Code = "Itc";
                Assert.False(context.ChangeTracker.HasChanges());
            }
        }
    }
}
