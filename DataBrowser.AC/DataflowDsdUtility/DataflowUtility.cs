/*
 * Resolves a dataflow id against the request's node and, for a linked dataflow, follows it to the
 * node and endpoint connector that hold the real one. It can also gather related artefacts into
 * one container. GetDataflowAndRelatedArtefacts builds the node configuration and connector and
 * calls GetRealDataflow. It then adopts the configuration and connector that come back, so every
 * later query goes to the real source. The reference mode decides which extra queries run:
 * dataflow parents and children, the DSD and its ancestors, or descendants.
 * GetCriteriaToHideForStructure separately joins caller-given hidden dimensions with the
 * not-displayed criteria of a dataflow and a DSD.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DatabrowserAPI.INF.Domain.Models;
using DatabrowserAPI.Interfaces.Domain;
using DatabrowserAPI.Interfaces.RequestContext;
using DataBrowser.AC.Utility;
using DataBrowser.Interfaces.Cache;
using Databrowser.API.EndPointConnector.Interfaces;
using DataBrowserAPI.AC.Exceptions;
using Microsoft.Extensions.Logging;


namespace DataBrowser.AC.DataflowDsdUtility
{
    public static class DataflowUtility
    {
        /// <summary>
        /// Returns the resolved dataflow with the connector and node configuration to use for it,
        /// plus related artefacts when references asks for them. A missing dataflow surfaces as the
        /// ClientErrorException thrown by GetRealDataflow.
        /// </summary>
        public static async Task<DataflowEndPointWithRelatedArtefacts> GetDataflowAndRelatedArtefacts(
            INodeConfigService nodeConfigService,
            IEndPointConnectorFactory endPointConnectorFactory,
            IRequestContext requestContext,
            string dataflowId, IDatabrowserMemoryCache dataBrowserMemoryCache,
            ILoggerFactory loggerFactory,
            bool useCache,
            global::DatabrowserAPI.INF.Domain.Models.ArtefactType.ReferenceDetailEnumType references,
            global::DatabrowserAPI.INF.Domain.Models.ArtefactType.ResponseDetailEnumType referenceDetail = global::DatabrowserAPI.INF.Domain.Models.ArtefactType.ResponseDetailEnumType.Full,
            ArtefactType.ArtefactEnumType? referencesSpecificType = null)
        {


            var nodeConfig =
                await nodeConfigService.GenerateNodeConfigAsync(requestContext.NodeId).ConfigureAwait(true);
            var endPointConnector = await endPointConnectorFactory.Create(nodeConfig, requestContext, loggerFactory, true).ConfigureAwait(true);
            // Set before any query, so the GetRealDataflow lookup and every related-artefact fetch
            // below follow the useCache flag.
            endPointConnector.TryUseCache = useCache;

            var realDataflow = await GetRealDataflow(dataflowId, nodeConfig, endPointConnector, loggerFactory, dataBrowserMemoryCache, requestContext, endPointConnectorFactory, nodeConfigService);

            // For a linked dataflow these are the real dataflow's node and connector. Replacing
            // both sends the reference queries below to the endpoint that actually holds the
            // artefacts.
            nodeConfig = realDataflow.NodeConfiguration;
            endPointConnector = realDataflow.EndPointConnector;


            var dataflow = realDataflow.Dataflow;

            // Stays null, not an empty container, when no extra query runs or every query returns
            // null.
            ArtefactContainer? relatedArtefacts = null;
            // None and Self need nothing beyond the dataflow already loaded, so every extra query
            // is skipped.
            if (dataflow != null && references != ArtefactType.ReferenceDetailEnumType.None && references != ArtefactType.ReferenceDetailEnumType.Self)
            {
                // Descendants with no referencesSpecificType skips all queries, so the result
                // carries null related artefacts.
                if (references != ArtefactType.ReferenceDetailEnumType.Descendants ||
                    referencesSpecificType.HasValue)
                {
                    // Base queries the dataflow with Base. All and ChildParent query it with
                    // ChildParent.
                    if (references == ArtefactType.ReferenceDetailEnumType.All ||
                        references == ArtefactType.ReferenceDetailEnumType.Base ||
                        references == ArtefactType.ReferenceDetailEnumType.ChildParent)
                    {
                        var relatedDataflowArtefacts = await endPointConnector.GetArtefactAsync(
                                ArtefactType.ArtefactEnumType.Dataflow, dataflow.Id,
                                references == ArtefactType.ReferenceDetailEnumType.Base
                                    ? ArtefactType.ReferenceDetailEnumType.Base
                                    : ArtefactType.ReferenceDetailEnumType.ChildParent, referenceDetail, true, true)
                            .ConfigureAwait(true);
                        if (relatedDataflowArtefacts != null)
                        {
                            if (relatedArtefacts == null)
                            {
                                relatedArtefacts = new ArtefactContainer();
                            }

                            // The returned dataflow list is dropped before merging, so the
                            // container holds only the other artefacts. The dataflow itself is
                            // returned separately.
                            relatedDataflowArtefacts.Dataflows = null;
                            relatedArtefacts.MergeWith(relatedDataflowArtefacts);
                        }
                    }

                    // All runs this DSD query as well as the dataflow query above. Dependencies
                    // asks for the DSD alone (Self), while All and Ancestor ask for the DSD with
                    // its ancestors.
                    if (references == ArtefactType.ReferenceDetailEnumType.All ||
                        references == ArtefactType.ReferenceDetailEnumType.Dependencies ||
                        references == ArtefactType.ReferenceDetailEnumType.Ancestor)
                    {
                        ArtefactContainer? relatedDsdArtefacts = null;
                        // A dataflow without a structure reference gets no DSD query, and nothing
                        // is merged for this branch.
                        if (dataflow.DataStructureRef != null)
                        {
                            relatedDsdArtefacts = await endPointConnector.GetArtefactAsync(
                                    ArtefactType.ArtefactEnumType.Dsd,
                                    dataflow.DataStructureRef.Id,
                                    references == ArtefactType.ReferenceDetailEnumType.Dependencies
                                        ? ArtefactType.ReferenceDetailEnumType.Self
                                        : ArtefactType.ReferenceDetailEnumType.Ancestor,
                                    referenceDetail, true, true)
                                .ConfigureAwait(true);
                        }

                        if (relatedDsdArtefacts != null)
                        {
                            if (relatedArtefacts == null)
                            {
                                relatedArtefacts = new ArtefactContainer();
                            }

                            relatedArtefacts.MergeWith(relatedDsdArtefacts);
                        }
                    }

                    if (references == ArtefactType.ReferenceDetailEnumType.Descendants)
                    {
                        // The only query that passes referencesSpecificType, which restricts the
                        // kind of descendants fetched.
                        var artefacts = await endPointConnector.GetArtefactAsync(
                                ArtefactType.ArtefactEnumType.Dataflow,
                                dataflow.Id,
                                ArtefactType.ReferenceDetailEnumType.Descendants,
                                referenceDetail, true, true, referencesSpecificType)
                            .ConfigureAwait(true);
                        if (artefacts != null)
                        {
                            if (relatedArtefacts == null)
                            {
                                relatedArtefacts = new ArtefactContainer();
                            }

                            // A result with exactly one dataflow has its dataflow list cleared.
                            // With two or more, the whole list is kept and merged.
                            if (artefacts.Dataflows != null && artefacts.Dataflows.Count == 1)
                            {
                                artefacts.Dataflows = null;
                            }

                            if (artefacts.Dataflows != null)
                            {
                                foreach (var da in artefacts.Dataflows)
                                {
                                    if (da != null)
                                    {
                                        // Each kept dataflow with no selection mode gets a single
                                        // "EN" entry taken from the real node's configuration,
                                        // matching what GetRealDataflow does for the main
                                        // dataflow.
                                        da.CriteriaSelectionMode ??= new Dictionary<string, string>();
                                        if (!da.CriteriaSelectionMode.Any())
                                        {
                                            da.CriteriaSelectionMode.Add("EN", nodeConfig.CriteriaSelectionMode);
                                        }
                                    }
                                }
                            }

                            relatedArtefacts.MergeWith(artefacts);
                        }
                    }
                }
            }
            // The connector and node configuration returned here are the possibly replaced ones,
            // so callers keep talking to the node that owns the dataflow.
            return new DataflowEndPointWithRelatedArtefacts
            {
                Dataflow = dataflow, 
                EndPointConnector = endPointConnector,
                NodeConfiguration = nodeConfig,
                RelatedArtefacts = relatedArtefacts
            };
        }

        /// <summary>
        /// Example: hiddenDimensions ["FREQ"] and a dataflow NotDisplay of FREQ with no values and
        /// AREA with values ["IT"] yield ["FREQ"]. AREA hides only some values, and the duplicate
        /// FREQ is removed. Null arguments add nothing.
        /// </summary>
        public static List<string> GetCriteriaToHideForStructure(Dataflow? dataflow, Dsd? dsd, List<string>? hiddenDimensions)
        {
            var dimensionsToHide = new List<string>();
            if (hiddenDimensions != null)
            {
                dimensionsToHide.AddRange(hiddenDimensions);
            }
            if (dataflow != null)
            {
                AddDimensionToHideList(dataflow.NotDisplay, dimensionsToHide);
            }
            if (dsd != null)
            {
                AddDimensionToHideList(dsd.NotDisplay, dimensionsToHide);
            }
            // Distinct keeps the first occurrence of each id, so caller-given ids come first, then
            // dataflow ids, then DSD ids.
            return dimensionsToHide.Distinct().ToList();
        }

        private static void AddDimensionToHideList(List<Criteria>? notDisplayCriteria, List<string> dimensionsToHide)
        {
            if (notDisplayCriteria != null && notDisplayCriteria.Any())
            {
                foreach (var criteria in notDisplayCriteria)
                {
                    // Only a criterion with null or empty Values hides its whole dimension.
                    // Criteria that list values are ignored here.
                    if (criteria.Values == null || !criteria.Values.Any())
                    {
                        dimensionsToHide.Add(criteria.Id);
                    }
                }
            }

        }


        /// <summary>
        /// Loads the dataflow and, when it is linked, swaps in the real dataflow together with its
        /// own connector and node configuration. Either lookup failing ends in ClientErrorException
        /// "DATAFLOW_NOT_FOUND".
        /// </summary>
        public static async Task<DataflowEndPoint> GetRealDataflow(string dataflowId, INodeConfiguration nodeConfig,
            IEndPointConnector endPointConnector, ILoggerFactory loggerFactory,
            IDatabrowserMemoryCache? dataBrowserMemoryCache, IRequestContext requestContext,
            IEndPointConnectorFactory endPointConnectorFactory, 
            INodeConfigService nodeConfigService)
        {
            var logger = loggerFactory.CreateLogger(typeof(DataflowUtility).FullName);
            // Takes the first dataflow in the response. A null response or an empty or null
            // dataflow list gives null.
            var dataflow = (await endPointConnector.GetArtefactAsync(ArtefactType.ArtefactEnumType.Dataflow,
                dataflowId)
                .ConfigureAwait(true))?.Dataflows?.FirstOrDefault();
            if (dataflow == null)
            {
                logger.LogDebug("Artefact of {type} not found for {dataflowId}",
                    ArtefactType.ArtefactEnumType.Dataflow, dataflowId);
                throw new ClientErrorException("DATAFLOW_NOT_FOUND", "Dataflow not found");
            }

            // A linked dataflow points at a dataflow held elsewhere, which LinkedDataflowUtility
            // resolves.
            if (dataflow.DataflowType == DataflowType.Linked)
            {
                var realDataflow = (await LinkedDataflowUtility.GetRealDataflowEndPointFromLinked(dataflow, requestContext,
                        endPointConnectorFactory,
                        nodeConfig, loggerFactory,
                        nodeConfigService)
                    .ConfigureAwait(true));
                // All three values are replaced together only on success. Otherwise dataflow
                // becomes null and the check below throws, even though the linked dataflow itself
                // was found.
                if (realDataflow?.Dataflow != null)
                {
                    endPointConnector = realDataflow.EndPointConnector;
                    nodeConfig = realDataflow.NodeConfiguration;
                    dataflow = realDataflow.Dataflow;
                }
                else
                {
                    dataflow = null;
                }
            }

            if (dataflow == null)
            {
                logger.LogDebug("Artefact not found for linked dataflow {dataflowId}", dataflowId);
                throw new ClientErrorException("DATAFLOW_NOT_FOUND", "Dataflow not found");
            }

            if (dataflow != null)
            {
                // The default "EN" entry comes from nodeConfig, which for a linked dataflow is now
                // the real node's configuration. Existing entries are left unchanged.
                dataflow.CriteriaSelectionMode ??= new Dictionary<string, string>();
                if (!dataflow.CriteriaSelectionMode.Any())
                {
                    dataflow.CriteriaSelectionMode.Add("EN", nodeConfig.CriteriaSelectionMode);
                }
            }

            return new DataflowEndPoint { NodeConfiguration = nodeConfig, EndPointConnector = endPointConnector, Dataflow = dataflow };
        }
    }


}
