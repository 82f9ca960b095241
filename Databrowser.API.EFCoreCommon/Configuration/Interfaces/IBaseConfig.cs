/*
 * Interfaces for entity configurations that expose their plain and prefixed table names, with the
 * prefix assigned after construction. The two-parameter form adds a static factory that builds the
 * configuration with its parameterless constructor and sets the prefix. The prefix is set before
 * the configuration is handed out, so table names are already prefixed when EF Core applies it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Databrowser.API.EFCoreCommon.Configuration.Interfaces
{
    public interface IBaseConfig
    {
        string PrefixedTableName { get; }
        string TableName { get; }
        string Prefix { set; }
    }
    public interface IBaseConfig<TEntity> : IEntityTypeConfiguration<TEntity>, IBaseConfig where TEntity : class
    {
        void ConfigureMore(EntityTypeBuilder<TEntity> entity);
    }
    public interface IBaseConfig<TSelf, TEntity> : IBaseConfig<TEntity> where TSelf : IBaseConfig<TEntity>, new () where TEntity : class 
    {
        public static IBaseConfig<TEntity> CreateInstance(string prefix)
        {
            var proto = new TSelf();
            proto.Prefix = prefix;
            return proto;
        }
    }
}
