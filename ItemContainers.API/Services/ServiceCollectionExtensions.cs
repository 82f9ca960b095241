using DatabrowserAPI.INF.Domain.Configuration;

namespace ItemContainers.API.Services
{
    public static class ServiceCollectionExtensions
    {
        /// <summary>
        /// Binds the CoreService section (the core service's Url) to CoreServiceConfig.
        /// </summary>
        public static IServiceCollection AddCustomOptions(this IServiceCollection services, IConfiguration configuration)
        {
            return services.Configure<CoreServiceConfig>(configuration.GetSection("CoreService"));
        }

        /// <summary>
        /// The HTTP context accessor and client factory the core service calls use.
        /// </summary>
        public static IServiceCollection AddHttpServices(this IServiceCollection services)
        {
            services.AddHttpContextAccessor();
            services.AddHttpClient();
            return services;
        }
    }
}
