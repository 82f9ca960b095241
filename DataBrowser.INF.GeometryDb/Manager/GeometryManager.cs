/*
 * Reads and replaces geometry records held in a per-node database, with each call obtaining its
 * own context from the injected factory through LogAndGetContext. The read methods filter by year,
 * or by requested ids and alternative ids, and project rows into GeometryDto, counts or
 * label-to-id maps. SaveGeometriesRange swaps a node's whole geometry set inside one database
 * transaction. Log lines pass the connection string through SafeConnectionString, which removes
 * password keys first.
 */
#nullable enable
using DatabrowserAPI.INF.Domain.Models.Dto;

namespace DataBrowser.INF.GeometryDb.Manager
{
    using System;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Linq;
    using System.Threading.Tasks;
    using Context.Interfaces;
    using Factory.Interfaces;
    using Interfaces;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.Extensions.Logging;
    using Model;
    using Model.Interfaces;

    /// <summary>
    /// GeometryManager
    /// </summary>
    public class GeometryManager : IGeometryManager
    {
        private readonly ILogger<GeometryManager> _logger;
        /// <summary>
        /// Each public method asks this factory for a context keyed by the node code; no context is
        /// cached in a field between calls.
        /// </summary>
        private readonly IGeometryDbContextFactory _dbContextFactory;

        /// <summary>
        /// GeometryManager
        /// </summary>
        /// <param name="logger"></param>
        /// <param name="dbContextFactory"></param>
        public GeometryManager(ILogger<GeometryManager> logger, IGeometryDbContextFactory dbContextFactory)
        {
            _logger = logger;
            _dbContextFactory = dbContextFactory;
        }

        /// <summary>
        /// GetGeometriesAsync
        /// </summary>
        /// <param name="nodeCode"></param>
        /// <param name="geometryQueryParameters"></param>
        /// <param name="year"></param>
        /// <returns></returns>
        public async Task<List<GeometryDto>?> GetGeometriesAsync(
            string nodeCode,
            int? geoLevel,
            string codelistId,
            string format,
            GeometryQueryParameters? geometryQueryParameters,
            int? year,
            int generalizationLevel
        )
        {
            {
                // A null context, from a null node code or a factory that yields none, ends the
                // call with null rather than an empty list.
                var context = await LogAndGetContext("GetGeometriesAsync", nodeCode);
                var geometriesDb = context?.Geometries;

                if (geometriesDb == null)
                {
                    return null;
                }


                // The format is checked case-insensitively, and any value other than GEOJSON or
                // WKT throws before a query is built; every DTO below fills only WKT and leaves
                // GeoJson null.
                if (format.ToUpperInvariant().Equals("GEOJSON"))
                {
                }
                else if (format.ToUpperInvariant().Equals("WKT"))
                {
                    
                }
                else
                {
                    throw new NotImplementedException();
                }
                
                //filter by year range
                if (year.HasValue)
                {
                    // Both bounds are inclusive, so year 2020 matches a row with YearStart 2016
                    // and YearEnd 2020.
                    geometriesDb = geometriesDb.Where(x => x.YearStart <= year.Value && x.YearEnd >= year.Value);
                }
                else
                {
                    // Without a year, only rows whose YearEnd equals 9999 are kept;
                    // CountGeometriesAsync applies the same two filters, so its count matches this
                    // method's unfiltered list.
                    geometriesDb = geometriesDb.Where(x => x.YearEnd == 9999);
                }
                
                
                // Requested ids are upper-cased, so a direct match only finds stored Ids that are
                // themselves upper-case.
                var ids = geometryQueryParameters?.GeometryIds?.Select(x => x.ToUpperInvariant()).ToList();
                // An empty or absent id list falls through to returning every row left after the
                // year filter.
                if (ids != null && ids.Any())
                {
                   
                    // query the geometries by id; unmatched ids are requested through the alternative ids
                    
                    
                    var result = await geometriesDb.Where(x => ids.Contains(x.Id)).Select(x => new GeometryDto
                    {
                        Id = x.Id,
                        NutsLevel = x.NutsLevel,
                        UniqueId = x.UniqueId,
                        GeoJson = null,
                        WKT = x.Wkt
                    }).ToListAsync();
                    
                    //get all ids that are not in the result
                    var missingIds = ids.Except(result.Select(x => x.Id)).ToList();
                    
                    // Except also drops duplicate requested ids. For leftovers, AlternativeIds are
                    // matched in memory after AsAsyncEnumerable. Example: "AB1" is not found, and
                    // the row with UniqueId 7 has AlternativeIds ["X","AB1"]; the dictionary maps
                    // 7 to "AB1", and that row's DTO is given Id "AB1", so callers see the id they
                    // asked for. Rows already in the result are skipped by UniqueId. Two matching
                    // rows with the same UniqueId make ToDictionaryAsync throw.
                    if (missingIds.Any())
                    {
                        
                        //request all unique geometry ids that include altIds and match the provided ids
                        var uniqueIdToAltId = await geometriesDb
                            .Where(x => x.AlternativeIds != null)
                            .Select(x => new
                            {
                                x.UniqueId, x.AlternativeIds
                            })
                            .AsAsyncEnumerable()
                            .Where(x => x.AlternativeIds!.Intersect(missingIds).Any())
                            .ToDictionaryAsync(x => x.UniqueId, x => x.AlternativeIds!.First(y => missingIds.Contains(y)))
                            ;

                        //keep only the unique ids of geometries not found yet
                        var alternateUniqueIds = uniqueIdToAltId.Keys
                            .Except(result.Select(x => x.UniqueId))
                            .ToList();

                        //request all geometries with one of the unique ids
                        var alternateGeometries = await geometriesDb
                            .Where(x => alternateUniqueIds.Contains(x.UniqueId))
                            .AsAsyncEnumerable()
                            .Select(x => new GeometryDto
                            {
                                Id = uniqueIdToAltId.GetValueOrDefault(x.UniqueId, x.Id),
                                NutsLevel = x.NutsLevel,
                                UniqueId = x.UniqueId,
                                GeoJson = null,
                                WKT = x.Wkt
                            })
                            .ToListAsync();
                        
                        
                        // Direct matches come first in the list, followed by matches found through
                        // alternative ids.
                        result.AddRange(alternateGeometries);

                    }

                    return result;
                }
                else
                {
                    // The projection runs in the database, so only the mapped columns are read.
                    return await geometriesDb.Select(x => new GeometryDto
                    {
                        Id = x.Id,
                        NutsLevel = x.NutsLevel,
                        UniqueId = x.UniqueId,
                        GeoJson = null,
                        WKT = x.Wkt
                    }).ToListAsync();
                }
            }
        }

        /// <summary>
        ///     GetAllGeometriesAsync
        /// </summary>
        /// <param name="nodeCode"></param>
        /// <returns></returns>
        public async Task<(List<IGeometry> geometries, bool exists)?>
            GetAllGeometriesAsync(string nodeCode)
        {
            // This takes the same null-context path as the other readers; null means no context,
            // while an existing but empty table gives an empty list.
            var context = await LogAndGetContext("GetGeometriesAsync", nodeCode);

            var geometries = context?.Geometries;

            if (geometries == null)
            {
                return null;
            }

            // The whole table is loaded synchronously. The flag reports whether the context
            // carries a node code.
            return (geometries.ToList(), context?.NodeCode != null);
        }

        /// <summary>
        ///     CountGeometriesAsync
        /// </summary>
        /// <param name="nodeCode"></param>
        /// <param name="geoLevel"></param>
        /// <param name="codelistId"></param>
        /// <param name="generalizationLevel"></param>
        /// <returns></returns>
        public async Task<long> CountGeometriesAsync(
            string nodeCode,
            int geoLevel,
            string? codelistId,
            int? year,
            int generalizationLevel = 0)
        {
            var dbContext = await LogAndGetContext("CountGeometriesAsync", nodeCode);
            
            
            var geometries = dbContext?.Geometries;
            if (geometries == null)
            {
                // A missing context is reported as a count of zero, so it cannot be told apart
                // from a node with no matching rows.
                return 0;
            }

            if (year != null)
            {
                geometries = geometries.Where(x => x.YearStart <= year.Value && x.YearEnd >= year.Value);
            }
            else
            {
                geometries = geometries.Where(x => x.YearEnd == 9999);
            }

            return await geometries.LongCountAsync();
        }

        /// <summary>
        ///     GetIdsFromLabelsAsync
        /// </summary>
        /// <param name="nodeCode"></param>
        /// <param name="geoLevel"></param>
        /// <param name="codelistId"></param>
        /// <param name="generalizationLevel"></param>
        /// <param name="labels"></param>
        /// <returns></returns>
        public async Task<Dictionary<string, string>?> GetIdsFromLabelsAsync(
            string nodeCode,
            int? geoLevel,
            string? codelistId,
            int generalizationLevel, params string[] labels)
        {
            var dbContext = await LogAndGetContext("GetIdsFromLabelsAsync", nodeCode);

            var geometries = dbContext?.Geometries;

            if (geometries == null)
            {
                return null;
            }

            // Labels are compared lower-cased on both sides, so matching ignores case, and result
            // keys are the lower-cased labels.
            var labelsLower = labels.Select(x => x.ToLowerInvariant()).ToArray();

            
            
            // A null level becomes int.MaxValue, which makes the nearest row the one with the
            // highest NutsLevel.
            geoLevel = geoLevel ?? int.MaxValue;
            var query = geometries.Where(x =>
                labelsLower.Contains(x.Label.ToLower()));

           
            
            var queryResult = await query
                .Select(x => new
                {
                    x.Label, x.NutsLevel, x.Id
                }).ToListAsync();

                // In each label group MinBy keeps the row whose NutsLevel is closest to geoLevel,
                // and on a tie it keeps the first. Example: geoLevel 2 with rows at levels 1, 2
                // and 3 gives the level-2 row's Id. Labels with no matching row are left out of
                // the dictionary.
                return queryResult
                .GroupBy(x => x.Label.ToLowerInvariant())
                .Select(x => x.MinBy(y => Math.Abs(geoLevel.Value - y.NutsLevel)))
                .ToDictionary(x => x.Label.ToLowerInvariant(), x => x.Id);
        }


        /// <inheritdoc />
        public async Task<bool> SaveGeometriesRange(string nodeCode, IEnumerable<IGeometry> geometries)
        {
            // The context is forced to be node-specific, and `using` disposes both it and the
            // transaction when the method ends.
            using var context = await LogAndGetContext("SaveGeometriesRange", nodeCode,  forceNodeSpecific: true);
            if (context == null)
                return false;
            using var transaction = context.GetDatabase().BeginTransaction();


            try
            {
                var geometriesDb = context?.Geometries;
                _logger.LogInformation($"geometries prima di salvare" + SafeConnectionString(context));
                if (geometriesDb == null)
                    return false;

                // New shapes are saved only when the removal of the old ones succeeds; a node with
                // no stored shapes counts as removed. This keeps the replacement all-or-nothing
                // inside the transaction.
                var geometriesRemoved = await context.RemoveAllRangeAsync(geometriesDb);

                // If removal reports failure, nothing is added and false is returned without a
                // commit.
                if (geometriesRemoved)
                {

                    var isSaved = await context.SaveRangeChangesAsync(geometries);
                    if (isSaved)
                    {
                        // Commit happens only after both the removal and the insert have
                        // succeeded, so readers never see a half-replaced set.
                        transaction.Commit();
                        _logger.LogInformation($"geometries create corretamente" + SafeConnectionString(context));
                    }
                    else
                    {
                        transaction.Rollback();
                        _logger.LogInformation($"geometries applicato un rollback" + SafeConnectionString(context));
                    }

                    _logger.LogInformation($"geometries create corretamente" + SafeConnectionString(context));

                    // The caller gets the insert outcome, so false covers both a failed removal
                    // and a failed insert.
                    return isSaved;
                }

                _logger.LogError($"Errore in creazione db geometries" + SafeConnectionString(context));

                return false;
            }
            catch (Exception e)
            {
                // On any exception the transaction is rolled back and the exception is rethrown
                // unchanged, after it has been logged.
                _logger.LogError(e, $"Errore in creazione db geometries " + SafeConnectionString(context));
                transaction.Rollback();
                throw;
            }
        }

        private async Task<IGeometryDbContext?> LogAndGetContext(string methodName, string nodeCode,
            bool disposeManually = false, bool forceNodeSpecific = false)
        {
            _logger.LogDebug("Start {methodName}", methodName);
            // A null node code skips the factory and returns null, which every caller treats as
            // "no data".
            if (nodeCode != null)
            {
                var geometryDbContext =
                    await _dbContextFactory.GetGeometryDbContextAsync(nodeCode, disposeManually, forceNodeSpecific);
                // A null from the factory is logged at debug level and passed back to the caller
                // as-is.
                if (geometryDbContext == null)
                    _logger.LogDebug("Could not create Cache for node {nodeCode}", nodeCode);

                return geometryDbContext;
            }

            return null;
        }

        private static string? SafeConnectionString(IGeometryDbContext? context)
        {
            var connectionString = context?.GetDatabase().GetConnectionString();
            // A null or empty string is returned unchanged so logging never builds an empty
            // builder.
            if (string.IsNullOrEmpty(connectionString))
                return connectionString;

            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            // Both the common password key names are removed so neither appears in logs; removing
            // a key that is not present has no effect.
            builder.Remove("Password");
            builder.Remove("Pwd");
            return builder.ConnectionString;
        }
    }
}
