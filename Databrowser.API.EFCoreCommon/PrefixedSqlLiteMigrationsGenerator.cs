/*
 * Rewrites the object names in EF Core migration operations so that the generated SQLite SQL
 * targets tables, keys, indexes, constraints and sequences carrying a per-context prefix. The
 * prefix is read once, when the generator is built, from the current DbContext if it implements
 * IPrefixedDbContext. Each typed override passes its names through the Prefix helper and then
 * hands the changed operation to the base SQLite generator. Raw SQL operations are handled by text
 * substitution instead: a placeholder token and quoted temporary-table names are rewritten in the
 * SQL string.
 */
using Databrowser.API.EFCoreCommon.Interfaces;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text.RegularExpressions;

namespace Databrowser.API.EFCoreCommon
{
    public class PrefixedSqlLiteMigrationsGenerator : SqliteMigrationsSqlGenerator
    {
        protected readonly string _prefix;
        /// <summary>
        /// Raw migration SQL can contain this token where the prefix belongs; the SqlOperation
        /// override swaps it for the prefix, or removes it when there is none.
        /// </summary>
        public static readonly string REPLACEWITHPREFIX = "{__REPLACE_WITH_PREFIX__}";

        public PrefixedSqlLiteMigrationsGenerator(MigrationsSqlGeneratorDependencies dependencies, IRelationalAnnotationProvider migrationsAnnotations)
          : base(dependencies, migrationsAnnotations)
        {
            // Stays null when there is no current context or it does not implement
            // IPrefixedDbContext; every name then passes through unchanged.
            _prefix = (dependencies?.CurrentContext?.Context as IPrefixedDbContext)?.Prefix;
        }

        /// <summary>
        /// A null name gives null and a null prefix leaves the name as it is. A name that already
        /// starts with the prefix is also kept, so a second pass over an operation never doubles
        /// it; with prefix "db1_", both "Users" and "db1_Users" become "db1_Users".
        /// </summary>
        protected virtual string Prefix(string name) => name != null ? _prefix != null ? !name.StartsWith(_prefix) ? _prefix + name : name : name : null;

        public override IReadOnlyList<MigrationCommand> Generate(
          IReadOnlyList<MigrationOperation> operations,
          IModel model = null,
          MigrationsSqlGenerationOptions options = MigrationsSqlGenerationOptions.Default)
        {
            // The base dispatches each operation to the matching typed overload below, which is
            // where the prefixing happens.
            return base.Generate(operations, model, options);
        }

        protected override void Generate(AddCheckConstraintOperation operation, IModel model, MigrationCommandListBuilder builder)
        {
            // The operation object itself is modified before the base builds SQL from it, so the
            // renamed values stay on the operation afterwards.
            operation.Name = Prefix(operation.Name);
            operation.Table = Prefix(operation.Table);
            base.Generate(operation, model, builder);
        }

        protected override void Generate(AddColumnOperation operation, IModel model, MigrationCommandListBuilder builder, bool terminate)
        {
            // Only the table is prefixed; column names keep their own names.
            operation.Table = Prefix(operation.Table);
            base.Generate(operation, model, builder, terminate);
        }

        protected override void Generate(AddForeignKeyOperation operation, IModel model, MigrationCommandListBuilder builder, bool terminate = true)
        {
            operation.Name = Prefix(operation.Name);
            operation.Table = Prefix(operation.Table);
            // The referenced table is prefixed too, so the constraint points at the prefixed
            // principal table rather than the bare name.
            operation.PrincipalTable = Prefix(operation.PrincipalTable);
            base.Generate(operation, model, builder, terminate);
        }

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

        protected override void Generate(CreateIndexOperation operation, IModel model, MigrationCommandListBuilder builder, bool terminate = true)
        {
            operation.Name = Prefix(operation.Name);
            operation.Table = Prefix(operation.Table);
            base.Generate(operation, model, builder, terminate);
        }

        protected override void Generate(CreateSequenceOperation operation, IModel model, MigrationCommandListBuilder builder)
        {
            // Sequences have no table, so only their own name is changed.
            operation.Name = Prefix(operation.Name);
            base.Generate(operation, model, builder);
        }

        protected override void Generate(CreateTableOperation operation, IModel model, MigrationCommandListBuilder builder, bool terminate = true)
        {
            operation.Name = Prefix(operation.Name);
            // A table can be created without a primary key, so the nested key is only touched when
            // present.
            if (operation.PrimaryKey != null)
            {
                operation.PrimaryKey.Name = Prefix(operation.PrimaryKey.Name);
                operation.PrimaryKey.Table = Prefix(operation.PrimaryKey.Table);
            }

            // Columns, constraints and foreign keys nested in the create operation each carry
            // their own table name, and all of them are prefixed so the SQL for the whole table
            // agrees on one name.
            foreach (var column in operation.Columns)
            {
                column.Table = Prefix(column.Table);
            }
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
            foreach (var foreignKey in operation.ForeignKeys)
            {
                foreignKey.Name = Prefix(foreignKey.Name);
                foreignKey.Table = Prefix(foreignKey.Table);
                // The principal table of each inline foreign key is prefixed as well, matching the
                // standalone AddForeignKey override.
                foreignKey.PrincipalTable = Prefix(foreignKey.PrincipalTable);
            }
            base.Generate(operation, model, builder, terminate);
        }

        protected override void Generate(DeleteDataOperation operation, IModel model, MigrationCommandListBuilder builder)
        {
            // The data operations (delete, insert, update) only name a table, so only that is
            // prefixed.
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

        protected override void Generate(DropIndexOperation operation, IModel model, MigrationCommandListBuilder builder, bool terminate)
        {
            // Index names are prefixed along with the table, matching the CreateIndex override, so
            // the drop finds the index under the name it was created with.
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

        protected override void Generate(InsertDataOperation operation, IModel model, MigrationCommandListBuilder builder, bool terminate = true)
        {
            operation.Table = Prefix(operation.Table);
            base.Generate(operation, model, builder, terminate);
        }

        protected override void Generate(RenameColumnOperation operation, IModel model, MigrationCommandListBuilder builder)
        {
            operation.Table = Prefix(operation.Table);
            base.Generate(operation, model, builder);
        }

        protected override void Generate(RenameIndexOperation operation, IModel model, MigrationCommandListBuilder builder)
        {
            operation.Name = Prefix(operation.Name);
            // Both the old and new names are prefixed, so a rename maps one prefixed name to
            // another; the same holds for sequences and tables below.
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

        protected override void Generate(SqlOperation operation, IModel model, MigrationCommandListBuilder builder)
        {
            // With prefix "db1_", "{__REPLACE_WITH_PREFIX__}Items" becomes "db1_Items"; with no
            // prefix the token simply disappears.
            operation.Sql = operation.Sql.Replace(REPLACEWITHPREFIX, _prefix ?? "");

            // The names are captured before any replacement, from quoted identifiers of the form
            // "ef_temp_X"; for "ef_temp_Users" the group holds "Users".
            var tempTableMatches = Regex.Matches(operation.Sql, @"\""ef_temp_(?<tableName>[^\""]*)\""");
            // Every ef_temp_ occurrence gains the prefix, turning "ef_temp_Users" into
            // "db1_ef_temp_Users"; with a null prefix the concatenation leaves the text unchanged.
            operation.Sql = operation.Sql.Replace("ef_temp_", _prefix + "ef_temp_");
            foreach (var tableName in tempTableMatches.Select(x => x.Groups["tableName"].Value))
            {
                // The quoted bare name, for example "Users", becomes "db1_Users". The rewritten
                // temporary name is not hit again, because its opening quote is now followed by
                // the prefix. A table captured twice is harmless: after the first pass the quoted
                // bare form no longer occurs.
                operation.Sql = operation.Sql.Replace($"\"{tableName}\"", $"\"{Prefix(tableName)}\"");
            }
            base.Generate(operation, model, builder);
        }

        protected override void Generate(UpdateDataOperation operation, IModel model, MigrationCommandListBuilder builder)
        {
            operation.Table = Prefix(operation.Table);
            base.Generate(operation, model, builder);
        }
    }
}
