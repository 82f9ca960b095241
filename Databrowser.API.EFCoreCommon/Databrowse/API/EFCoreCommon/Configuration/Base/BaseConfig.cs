/*
 * Maps an entity type to a table named by the optional prefix followed by the subclass's table
 * name, then hands the same builder to an overridable hook for further mapping. Prefix has to be
 * set before Configure runs for it to affect the table name.
 */
using Databrowser.API.EFCoreCommon.Configuration.Interfaces;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Databrowse.API.EFCoreCommon.Configuration.Base
{
    public abstract class BaseConfig<TSelf, TEntity> : IBaseConfig<TSelf, TEntity>, IBaseConfig<TEntity>, IEntityTypeConfiguration<TEntity>, IBaseConfig
        where TSelf : IBaseConfig<TEntity>, new()
        where TEntity : class
    {
        public void Configure(EntityTypeBuilder<TEntity> entity)
        {
            if (entity == null)
            {
                return;
            }

            entity.ToTable(PrefixedTableName);

            ConfigureMore(entity);
        }

        public virtual void ConfigureMore(EntityTypeBuilder<TEntity> entity)
        { }

        /// <summary>
        /// A null Prefix yields just TableName; for example Prefix "app_" and TableName "Users"
        /// give "app_Users".
        /// </summary>
        public string PrefixedTableName => Prefix != null ? Prefix + TableName : TableName;

        public string Prefix { private get; set; }

        public abstract string TableName { get; }
    }
}
