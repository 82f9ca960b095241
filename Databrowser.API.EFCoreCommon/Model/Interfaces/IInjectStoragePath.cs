/*
 * Entities implementing this get the context's storage path once materialized.
 */
namespace Databrowser.API.EFCoreCommon.Model.Interfaces
{
    public interface IInjectStoragePath
    {
        public string StoragePath { get; set; }
    }
}
