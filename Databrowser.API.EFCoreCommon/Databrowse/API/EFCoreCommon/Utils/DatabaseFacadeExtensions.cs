/*
 * Applies any pending EF Core migrations and retries on failure after a random pause. With the
 * default of three tries, one first attempt plus up to three retries are made. A null facade makes
 * the call do nothing.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Databrowse.API.EFCoreCommon.Utils
{
    public static class DatabaseFacadeExtensions
    {
        /// <summary>
        /// Retry Extension added if two applications start at the same time
        /// </summary>
        public static async Task RetryMigrateAsync(this DatabaseFacade contextDb, int tries = 3, int delayMax = 1000, CancellationToken cancellationToken = default(CancellationToken))
        {
            bool done = false;
            Random rnd = new Random();
            if (contextDb != null)
            {
                do
                {
                    try
                    {
                        IEnumerable<string> pendingMigrations = await contextDb.GetPendingMigrationsAsync(cancellationToken);
                        // When nothing is pending, MigrateAsync is skipped but the loop still ends
                        // as successful.
                        if (pendingMigrations?.Count() > 0)
                        {
                            await contextDb.MigrateAsync(cancellationToken);
                        }
                        done = true;
                    }
#pragma warning disable CA1031 // Do not catch general exception types
                    catch (TaskCanceledException)
                    {
                        // Cancellation is rethrown at once and does not use up a retry.
                        throw;
                    }
                    catch (Exception) when (tries > 0)
                    {
                        // The filter lets the exception propagate once tries reaches 0, which is
                        // what ends the loop on repeated failure.
                        tries--;
                        // The pause is random in [delayMax/2, delayMax), so 500 to 999 ms by
                        // default, and the cancellation token also cuts the wait short.
                        await Task.Delay(rnd.Next(delayMax / 2, delayMax), cancellationToken);
                    }
#pragma warning restore CA1031 // Do not catch general exception types
                }
                while (!done);
            }
        }
    }
}
