/*
 * Returns the boundary-data store that matches the configured mode. The options snapshot is read
 * once in the constructor, so a factory instance keeps the settings of its scope. GetGeoDB and
 * GetGeoDBAst each demand one mode and throw for any other. GetGeoDBBase accepts either mode: it
 * hands back the shared geometry manager in Database mode, or a new SQL Server store in Ast mode.
 * Each Ast store gets its own SqlServerDbDefinition, built from the same config.
 */
using System;
using DataBrowser.API.INF.Domain.DBDefinition;
using DataBrowser.INF.GeometryDb.Manager.Interfaces;
using DatabrowserAPI.INF.Domain.Configuration;
using DataBrowser.Interfaces.Database;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace DataBrowser.INF.GeometryDb
{
    /// <summary>
    /// Picks the boundary-data store from GeoDatabaseConfig: the geometry manager over the geometry
    /// database (mode Database, the mode in which GeometryDbContextFactory makes contexts), or a
    /// SQL Server store built fresh on each call.
    /// </summary>
    public class GeoDBFactory : IGeoDBFactory
    {
        private readonly GeoDatabaseConfig _geoDatabaseConfig;
        private readonly string _storageDirectory;
        private readonly ILoggerFactory _loggerFactory;
        private readonly IGeometryManager _geometryManager;

        public GeoDBFactory(ILoggerFactory loggerFactory, IOptionsSnapshot<GeoDatabaseConfig> geoDatabaseConfig,
            IHostEnvironment hostEnvironment, IConfiguration configuration, IGeometryManager geometryManager)
        {
            _loggerFactory = loggerFactory;
            _geoDatabaseConfig = geoDatabaseConfig.Value;
            // A missing or blank StorageDirectory setting falls back to the host content root.
            _storageDirectory = configuration.GetSection("StorageDirectory")?.Value;
            if (string.IsNullOrWhiteSpace(_storageDirectory))
            {
                _storageDirectory = hostEnvironment.ContentRootPath;
            }

            _geometryManager = geometryManager;
        }

        /// <summary>
        /// Only valid in Database mode; any other mode throws rather than handing back the wrong
        /// store.
        /// </summary>
        public IGeoDB GetGeoDB()
        {
            if (_geoDatabaseConfig.GeoType != GeoDatabaseType.Database)
            {
                throw new InvalidOperationException(
                    $"Geo database is not configured for mode {GeoDatabaseType.Database}");
            }

            return _geometryManager;
        }

        public IGeoDBBase GetGeoDBAst()
        {
            if (_geoDatabaseConfig.GeoType != GeoDatabaseType.Ast)
            {
                throw new InvalidOperationException($"Geo database is not configured for mode {GeoDatabaseType.Ast}");
            }

            // DbType is matched to SQLSERVER ignoring case, so "sqlserver" and "SqlServer" pick
            // the same store; any other value throws NotImplementedException.
            if (_geoDatabaseConfig.DbType.Equals("SQLSERVER", StringComparison.InvariantCultureIgnoreCase))
            {
                var dbDefinition = new SqlServerDbDefinition(_loggerFactory, _geoDatabaseConfig);
                return new SqlServerGeoDBAst(_loggerFactory, dbDefinition);
            }
            
            throw new NotImplementedException($"Geo database not implemented for {_geoDatabaseConfig.DbType} in mode {GeoDatabaseType.Ast}");
        }

        public IGeoDBBase GetGeoDBBase()
        {
            // Database mode is checked first and returns the injected manager, the same instance
            // on every call.
            if (_geoDatabaseConfig.GeoType == GeoDatabaseType.Database)
            {
                return _geometryManager;
            }
            
            if (_geoDatabaseConfig.GeoType == GeoDatabaseType.Ast && 
                _geoDatabaseConfig.DbType.Equals("SQLSERVER", StringComparison.InvariantCultureIgnoreCase))
            {
                var dbDefinition = new SqlServerDbDefinition(_loggerFactory, _geoDatabaseConfig);
                return new SqlServerGeoDBAst(_loggerFactory, dbDefinition);
            }

            // Reached for Ast mode with a DbType other than SQLSERVER, and for any other mode; the
            // message names both settings.
            throw new NotImplementedException(
                $"Geo database not implemented for {_geoDatabaseConfig.DbType} in mode {_geoDatabaseConfig.GeoType}");
        }
    }
}
