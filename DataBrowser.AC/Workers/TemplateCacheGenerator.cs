/*
 * Refreshes cached data for every stored view template whose type is not "view".
 * RefreshAllTemplateAsync loads all templates and the language list from the hub with id 1,
 * falling back to it and en, and passes both to RefreshTemplateDataAsync. For each template, that
 * method converts the template to a DTO and derives a dataflow id from its dataset URI. It fetches
 * the dataflow's LastNObservations once per dataflow through a structure-criteria request. Then,
 * for each language, it invalidates the matching cache file and sends a data request with the
 * template's criteria. The shared request context carries the node id and language between these
 * steps. A failure in one template is logged, and the loop moves on to the next template, skipping
 * that template's remaining languages.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using AutoMapper;

using DatabrowserAPI.Interfaces.Dto;
using DatabrowserAPI.Interfaces.Mediator;
using DatabrowserAPI.Interfaces.RequestContext;

using DataBrowser.AC.Utility;
using DataBrowser.Domain.Entities.Hubs;
using DataBrowser.Domain.Entities.ViewTemplates;
using DataBrowser.Domain.Interfaces.Repositories;
using DataBrowser.Interfaces.Cache;
using DataBrowser.Interfaces.Dto.UseCases.Requests;
using DataBrowser.Interfaces.Dto.UseCases.Responses;
using DataBrowser.Interfaces.Workers;

using Databrowser.API.INF.Domain.Models.Dto.ViewTemplate;

using DatabrowserAPI.INF.Domain.Models;

using Microsoft.Extensions.Logging;
using DataBrowserAPI.AC.Utility;

namespace DataBrowser.AC.Workers
{
    /// <summary>
    /// Represents a service that generate cache data for templates.
    /// </summary>
    public class TemplateCacheGenerator : ITemplateCacheGenerator
    {
        private readonly IDataflowDataCache _dataflowDataCache;

        private readonly ILogger<TemplateCacheGenerator> _logger;

        private readonly IMapper _mapper;

        private readonly IMediatorService _mediatorService;

        private readonly IRepository<DataBrowser.Domain.Entities.Hubs.Hub> _repositoryHub;

        private readonly IRepository<ViewTemplate> _repositoryViewTemplate;

        private readonly IRequestContext _requestContext;

        /// <summary>
        /// Initializes a new instance of the <see cref="TemplateCacheGenerator"/> class.
        /// </summary>
        /// <param name="dataflowDataCache">
        /// The cache service.
        /// </param>
        /// <param name="repositoryViewTemplate">
        /// The repository for view templates.
        /// </param>
        /// <param name="repositoryHub">
        /// The repository for the hub.
        /// </param>
        /// <param name="requestContext">
        /// The object describing the actual request.
        /// </param>
        /// <param name="mediatorService">
        /// The Mediator service.
        /// </param>
        /// <param name="logger">
        /// The logger service.
        /// </param>
        /// <param name="mapper">
        /// The mapper.
        /// </param>
        public TemplateCacheGenerator(
            IDataflowDataCache dataflowDataCache,
            IRepository<ViewTemplate> repositoryViewTemplate,
            IRepository<DataBrowser.Domain.Entities.Hubs.Hub> repositoryHub,
            IRequestContext requestContext,
            IMediatorService mediatorService,
            ILogger<TemplateCacheGenerator> logger,
            IMapper mapper)
        {
            this._dataflowDataCache = dataflowDataCache;
            this._repositoryViewTemplate = repositoryViewTemplate;
            this._repositoryHub = repositoryHub;
            this._requestContext = requestContext;
            this._mediatorService = mediatorService;
            this._logger = logger;
            this._mapper = mapper;
        }

        /// <inheritdoc />
        public async Task RefreshAllTemplateAsync()
        {
            this._logger.LogDebug("START RefreshAllTemplateAsync");
            // Templates are listed before the hub is read; the language list then applies to every
            // template alike.
            var viewTemplates = await this._repositoryViewTemplate.ListAllAsync().ConfigureAwait(true);
            var hub = await this._repositoryHub.GetByIdAsync(1).ConfigureAwait(true);
            // A null SupportedLanguages from the conversion keeps this list.
            var langs = new List<string> { "it", "en" };
            if (hub != null)
            {
                langs = hub.ConvertToHubDto(this._mapper)?.SupportedLanguages ?? langs;
            }

            await this.RefreshTemplateDataAsync(viewTemplates, langs).ConfigureAwait(true);
            this._logger.LogDebug("END RefreshAllTemplateAsync");
        }

        private async Task RefreshTemplateDataAsync(IReadOnlyList<ViewTemplate> viewTemplates, List<string> langs)
        {
            // Set to -1 until the first template passes the type check, and used only in log
            // messages.
            var templateId = -1;
            // Remembers LastNObservations per dataflow id, null results included, so three
            // templates on the same dataflow cause one structure request. An entry is added only
            // after the request succeeds, so a failed lookup is retried by the next template on
            // that dataflow.
            var visitedDataflows = new Dictionary<string, int?>();
            foreach (var viewTemplate in viewTemplates)
            {
                // Declared outside the try so the catch can log them; a null dataCriterias selects
                // the shorter error message.
                string dataflowId = null;
                List<FilterCriteria> dataCriterias = null;
                try
                {
                    // Null entries are skipped, and so is any type equal to "view" ignoring case,
                    // such as "VIEW".
                    if (viewTemplate == null || viewTemplate.Type.Equals("view", StringComparison.InvariantCultureIgnoreCase))
                    {
                        continue;
                    }

                    templateId = viewTemplate.ViewTemplateId;

                    var templateDto = viewTemplate.ConvertToViewTemplateDto(this._mapper);

                    // The converted id serves as the lookup key and for logging, while the raw
                    // DatasetId is what invalidation and the data request receive.
                    dataflowId = templateDto.DatasetId.ConvertDataflowUriToDataflowId();
                    dataCriterias = templateDto.Criteria;

                    // Set before the structure request so that lookup runs against the template's
                    // node.
                    this._requestContext.OverwriteNodeId(templateDto.NodeId);

                    int? lastNObservations;
                    if (visitedDataflows.ContainsKey(dataflowId))
                    {
                        lastNObservations = visitedDataflows[dataflowId];
                    }
                    else
                    {
                        var criteriaForDataflowRequest = new StructureCriteriaForDataflowRequest
                                                             {
                                                                 DataflowId = dataflowId, ViewId = null, SourceNodeId = null
                                                             };

                        var criteriaForDataflowResponse = await this._mediatorService.Send<StructureCriteriaForDataflowResponse>(criteriaForDataflowRequest).ConfigureAwait(true);
                        lastNObservations = criteriaForDataflowResponse?.LastNObservations;
                        visitedDataflows.Add( dataflowId, lastNObservations);
                    }

                    foreach (var lang in langs)
                    {
                        this._requestContext.OverwriteNodeId(templateDto.NodeId);
                        this._requestContext.OverwriteUserLang(lang);
                        // Reads back the node id and language just written to the context, so only
                        // the file for this node, dataset, language and criteria is removed before
                        // the next request rebuilds it.
                        await this._dataflowDataCache.InvalidateCacheFileForCurrentNodeAndLanguage(this._requestContext.NodeId, templateDto.DatasetId, this._requestContext.UserLang, dataCriterias).ConfigureAwait(true);

                        // The guard keeps the criteria from being serialised to JSON unless debug
                        // logging is on.
                        if (this._logger.IsEnabled(LogLevel.Debug))
                        {
                            this._logger.LogDebug(
                                $"Call template:{templateId}\t dataflow {dataflowId}\t  with filter dataCriterias {Newtonsoft.Json.JsonConvert.SerializeObject(dataCriterias)}\tnodeid:{templateDto.NodeId}\tlang:{lang}");
                        }

                        // TryUseCompatibleKeyCache is not set here, so the request keeps that
                        // property's default.
                        var request = new DataFromDataflowRequest
                        {
                            DataflowId = templateDto.DatasetId,
                            DataCriterias = dataCriterias,
                            LastNObservations = lastNObservations
                        };
                        await this._mediatorService.Send<DataflowData>(request).ConfigureAwait(true);
                    }
                }
                catch (Exception e)
                {
                    // When the criteria were already read, they are serialised into the message to
                    // identify which filter failed.
                    if (dataCriterias != null)
                    {
                        this._logger.LogError(
                            e,
                            $"Some error on refreshTemplateDataAsync dataflow: {dataflowId}\ttemplate:{templateId}\tdataCriterias:{Newtonsoft.Json.JsonConvert.SerializeObject(dataCriterias)}\t");
                    }
                    else
                    {
                        this._logger.LogError(e, $"Some error on refreshTemplateDataAsync template : dataflow:{dataflowId}\t{templateId}\t");
                    }
                }
            }
        }
    }
}
