/*
 * Materialization interceptor that runs after EF Core creates an entity instance. It copies the
 * context's storage path onto the entity when the entity implements IInjectStoragePath and the
 * context implements IStoragePathSource. Other instances are returned untouched.
 */
using Databrowser.API.EFCoreCommon.Interfaces;
using Databrowser.API.EFCoreCommon.Model.Interfaces;
using Microsoft.EntityFrameworkCore.Diagnostics;

namespace Databrowser.API.EFCoreCommon.Interceptors
{
    public class StoragePathInjector : IMaterializationInterceptor
    {
        public object InitializedInstance(MaterializationInterceptionData materializationData, object instance)
        {
            if (instance is IInjectStoragePath injectable && materializationData.Context is IStoragePathSource source)
                injectable.StoragePath = source.StoragePath;
            return instance;
        }
    }
}
