/*
 * SQL Server migrations generator that adds the current context's prefix to table, key,
 * constraint, index and sequence names in each migration operation, then delegates to the base
 * generator. The prefix is read once, in the constructor, from a context implementing
 * IPrefixedDbContext; without one, names pass through unchanged. Raw SQL operations are not
 * rewritten; instead, a placeholder token in them is replaced. Operations are mutated in place,
 * and Prefix leaves names that already start with the prefix alone, so an operation generated
 * twice does not get a doubled prefix.
 */
using Databrowser.API.EFCoreCommon.Interfaces;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.SqlServer.Migrations.Internal;
using Microsoft.EntityFrameworkCore.Update;

namespace Databrowser.API.EFCoreCommon
{
    public class PrefixedSqlServerMigrationsGenerator : SqlServerMigrationsSqlGenerator
    {
        /// <summary>
        /// Null when there is no current context or it doesn't implement IPrefixedDbContext; every
        /// override below relies on Prefix handling that case.
        /// </summary>
        protected string _prefix;
        public PrefixedSqlServerMigrationsGenerator(MigrationsSqlGeneratorDependencies dependencies, ICommandBatchPreparer commandBatchPreparer) : base(dependencies, commandBatchPreparer)
        {

            // The null-conditional chain leaves _prefix null instead of throwing when the
            // dependencies or the current context are missing.
            _prefix = (dependencies?.CurrentContext?.Context as IPrefixedDbContext)?.Prefix;
        }

        /// <summary>
        /// Token that raw migration SQL can contain; the SqlOperation override swaps each
        /// occurrence for the prefix.
        /// </summary>
        public static readonly string REPLACEWITHPREFIX = "{__REPLACE_WITH_PREFIX__}";

        /// <summary>
        /// Null stays null; a null prefix or a name already starting with the prefix returns the
        /// name as is; otherwise the prefix is prepended. With prefix "P_", "Items" becomes
        /// "P_Items" and "P_Items" stays "P_Items".
        /// </summary>
        protected virtual string? Prefix(string? name)
        {
            return name == null
                ? null
                : _prefix == null
                    ? name
                    : !name.StartsWith(_prefix)
                        ? _prefix + name
                        : name;
        }



        /// <summary>
        /// The base dispatches each operation to the matching typed Generate overload below, where
        /// the renaming happens.
        /// </summary>
        public override IReadOnlyList<MigrationCommand> Generate(IReadOnlyList<MigrationOperation> operations, IModel model = null, MigrationsSqlGenerationOptions options = MigrationsSqlGenerationOptions.Default)
        {
            return base.Generate(operations, model, options);
        }


        /// <summary>
        /// Check constraint names are unique per schema in SQL Server, so the name is prefixed
        /// along with the table to let each prefixed copy coexist.
        /// </summary>
        protected override void Generate(AddCheckConstraintOperation operation, IModel model, MigrationCommandListBuilder builder)
        {
            operation.Name = Prefix(operation.Name);
            operation.Table = Prefix(operation.Table);
            base.Generate(operation, model, builder);
        }

        /// <summary>
        /// Only the table changes; column names are shared by all prefixes.
        /// </summary>
        protected override void Generate(AddColumnOperation operation, IModel model, MigrationCommandListBuilder builder, bool terminate)
        {
            operation.Table = Prefix(operation.Table);
            base.Generate(operation, model, builder, terminate);
        }

        /// <summary>
        /// PrincipalTable is prefixed too, so the key references the table of the same prefix
        /// rather than an unprefixed one.
        /// </summary>
        protected override void Generate(AddForeignKeyOperation operation, IModel model, MigrationCommandListBuilder builder, bool terminate = true)
        {
            operation.Name = Prefix(operation.Name);
            operation.Table = Prefix(operation.Table);
            operation.PrincipalTable = Prefix(operation.PrincipalTable);
            base.Generate(operation, model, builder, terminate);
        }

        /// <summary>
        /// Key names are schema-wide in SQL Server, so they get the prefix as well as the table.
        /// </summary>
        protected override void Generate(AddPrimaryKeyOperation operation, IModel model, MigrationCommandListBuilder builder, bool terminate = true)
        {
            operation.Name = Prefix(operation.Name);
            operation.Table = Prefix(operation.Table);
            base.Generate(operation, model, builder, terminate);
        }

        protected override void Generate(AddUniqueConstraintOperation operation, IModel model, MigrationCommandListBuilder builder)
        {
            operation.Name = Prefix(operation.Name);
            operation.Table = Prefix(operation.Table);
            base.Generate(operation, model, builder);
        }

        protected override void Generate(AlterColumnOperation operation, IModel model, MigrationCommandListBuilder builder)
        {
            operation.Table = Prefix(operation.Table);
            base.Generate(operation, model, builder);
        }

        /// <summary>
        /// Both index name and table are prefixed so indexes match the names the Drop and Rename
        /// overrides produce.
        /// </summary>
        protected override void Generate(CreateIndexOperation operation, IModel model, MigrationCommandListBuilder builder, bool terminate = true)
        {
            operation.Name = Prefix(operation.Name);
            operation.Table = Prefix(operation.Table);
            base.Generate(operation, model, builder, terminate);
        }

        /// <summary>
        /// Sequences have no table, so only their own name is prefixed.
        /// </summary>
        protected override void Generate(CreateSequenceOperation operation, IModel model, MigrationCommandListBuilder builder)
        {
            operation.Name = Prefix(operation.Name);
            base.Generate(operation, model, builder);
        }

        /// <summary>
        /// The nested primary key, columns and constraints carry their own Table and Name, which
        /// the base uses when writing inline definitions, so each is prefixed here too. Their Table
        /// usually equals the table name, and Prefix adds the prefix only once.
        /// </summary>
        protected override void Generate(CreateTableOperation operation, IModel model, MigrationCommandListBuilder builder, bool terminate = true)
        {
            operation.Name = Prefix(operation.Name);
            // PrimaryKey is null for tables created without one.
            if (operation.PrimaryKey != null)
            {
                operation.PrimaryKey.Name = Prefix(operation.PrimaryKey.Name);
                operation.PrimaryKey.Table = Prefix(operation.PrimaryKey.Table);
            }
            foreach (var column in operation.Columns)
                column.Table = Prefix(column.Table);
            foreach (var checkConstraint in operation.CheckConstraints)
            {
                checkConstraint.Table = Prefix(checkConstraint.Table);
                checkConstraint.Name = Prefix(checkConstraint.Name);
            }
            foreach (var uniqueConstraint in operation.UniqueConstraints)
            {
                uniqueConstraint.Name = Prefix(uniqueConstraint.Name);
                uniqueConstraint.Table = Prefix(uniqueConstraint.Table);
            }
            // As in the standalone foreign key override, PrincipalTable is redirected to the same
            // prefix.
            foreach (var foreignKey in operation.ForeignKeys)
            {
                foreignKey.Name = Prefix(foreignKey.Name);
                foreignKey.Table = Prefix(foreignKey.Table);
                foreignKey.PrincipalTable = Prefix(foreignKey.PrincipalTable);
            }
            base.Generate(operation, model, builder, terminate);
        }

        /// <summary>
        /// Seed data operations target the prefixed table, matching the CreateTable rename.
        /// </summary>
        protected override void Generate(DeleteDataOperation operation, IModel model, MigrationCommandListBuilder builder)
        {
            operation.Table = Prefix(operation.Table);
            base.Generate(operation, model, builder);
        }

        protected override void Generate(DropCheckConstraintOperation operation, IModel model, MigrationCommandListBuilder builder)
        {
            operation.Name = Prefix(operation.Name);
            operation.Table = Prefix(operation.Table);
            base.Generate(operation, model, builder);
        }

        protected override void Generate(DropColumnOperation operation, IModel model, MigrationCommandListBuilder builder, bool terminate = true)
        {
            operation.Table = Prefix(operation.Table);
            base.Generate(operation, model, builder, terminate);
        }

        protected override void Generate(DropForeignKeyOperation operation, IModel model, MigrationCommandListBuilder builder, bool terminate = true)
        {
            operation.Name = Prefix(operation.Name);
            operation.Table = Prefix(operation.Table);
            base.Generate(operation, model, builder, terminate);
        }

        /// <summary>
        /// Index and table are prefixed as in CreateIndex, so the dropped name matches the created
        /// one.
        /// </summary>
        protected override void Generate(DropIndexOperation operation, IModel model, MigrationCommandListBuilder builder, bool terminate)
        {
            operation.Name = Prefix(operation.Name);
            operation.Table = Prefix(operation.Table);
            base.Generate(operation, model, builder, terminate);
        }

        protected override void Generate(DropPrimaryKeyOperation operation, IModel model, MigrationCommandListBuilder builder, bool terminate = true)
        {
            operation.Name = Prefix(operation.Name);
            operation.Table = Prefix(operation.Table);
            base.Generate(operation, model, builder, terminate);
        }

        protected override void Generate(DropSequenceOperation operation, IModel model, MigrationCommandListBuilder builder)
        {
            operation.Name = Prefix(operation.Name);
            base.Generate(operation, model, builder);
        }

        /// <summary>
        /// The dropped table's own name is its Name, so only that changes.
        /// </summary>
        protected override void Generate(DropTableOperation operation, IModel model, MigrationCommandListBuilder builder, bool terminate = true)
        {
            operation.Name = Prefix(operation.Name);
            base.Generate(operation, model, builder, terminate);
        }

        protected override void Generate(DropUniqueConstraintOperation operation, IModel model, MigrationCommandListBuilder builder)
        {
            operation.Name = Prefix(operation.Name);
            operation.Table = Prefix(operation.Table);
            base.Generate(operation, model, builder);
        }

        /// <summary>
        /// Inserted seed rows go to the prefixed table.
        /// </summary>
        protected override void Generate(InsertDataOperation operation, IModel model, MigrationCommandListBuilder builder, bool terminate = true)
        {
            operation.Table = Prefix(operation.Table);
            base.Generate(operation, model, builder, terminate);
        }

        /// <summary>
        /// Only the table is prefixed; the old and new column names are left as they are.
        /// </summary>
        protected override void Generate(RenameColumnOperation operation, IModel model, MigrationCommandListBuilder builder)
        {
            operation.Table = Prefix(operation.Table);
            base.Generate(operation, model, builder);
        }

        /// <summary>
        /// Old and new names are both prefixed, so "IX_A" to "IX_B" with "P_" renames "P_IX_A" to
        /// "P_IX_B".
        /// </summary>
        protected override void Generate(RenameIndexOperation operation, IModel model, MigrationCommandListBuilder builder)
        {
            operation.Name = Prefix(operation.Name);
            operation.NewName = Prefix(operation.NewName);
            operation.Table = Prefix(operation.Table);
            base.Generate(operation, model, builder);
        }

        protected override void Generate(RenameSequenceOperation operation, IModel model, MigrationCommandListBuilder builder)
        {
            operation.Name = Prefix(operation.Name);
            operation.NewName = Prefix(operation.NewName);
            base.Generate(operation, model, builder);
        }

        /// <summary>
        /// Both names are prefixed, so "Items" to "Products" with "P_" becomes "P_Items" to
        /// "P_Products".
        /// </summary>
        protected override void Generate(RenameTableOperation operation, IModel model, MigrationCommandListBuilder builder)
        {
            operation.Name = Prefix(operation.Name);
            operation.NewName = Prefix(operation.NewName);
            base.Generate(operation, model, builder);
        }

        protected override void Generate(RestartSequenceOperation operation, IModel model, MigrationCommandListBuilder builder)
        {
            operation.Name = Prefix(operation.Name);
            base.Generate(operation, model, builder);
        }

        /// <summary>
        /// Raw SQL isn't parsed, so only the token is rewritten, and it becomes an empty string
        /// when there is no prefix. "DROP TABLE {__REPLACE_WITH_PREFIX__}Items" with "P_" becomes
        /// "DROP TABLE P_Items".
        /// </summary>
        protected override void Generate(SqlOperation operation, IModel model, MigrationCommandListBuilder builder)
        {
            operation.Sql = operation.Sql.Replace(REPLACEWITHPREFIX, _prefix ?? "");
            base.Generate(operation, model, builder);
        }

        protected override void Generate(UpdateDataOperation operation, IModel model, MigrationCommandListBuilder builder)
        {
            operation.Table = Prefix(operation.Table);
            base.Generate(operation, model, builder);
        }

    }
}
