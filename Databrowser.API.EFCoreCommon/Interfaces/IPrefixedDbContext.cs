/*
 * Interfaces a context implements to expose its table prefix and storage path.
 */
namespace Databrowser.API.EFCoreCommon.Interfaces
{
    public interface IPrefixedDbContext
    {
        public string Prefix { get; }
    }
    public interface IStoragePathSource
    {
        public string StoragePath { get; }
    }
}
