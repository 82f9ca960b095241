/*
 * Builds per-dataflow description rows for each configured node and each supported language, then
 * hands each node/language set to the EXCEL and CSV exporters. GenerateDataflowVariablesAsync is
 * the entry point: it loads the node catalog, walks categorized datasets recursively through
 * ProcessCategoriesAsync and uncategorized ones directly, and sends every dataflow through
 * ProcessDataflow. ProcessDataflow fetches the structure artefacts once (GetDataflowMetadata),
 * then fills articolation, indicator and time range, adding one extra row per additional
 * indicator. The instance shares mutable state across these calls: _dataflowVariables is rebuilt
 * for every language pass, _datasetMap is set per categorized catalog, and the request context is
 * overwritten per node and language and restored only after all nodes.
 */
using System.Data;
using System.Globalization;

using AutoMapper;

using DataBrowser.AC.DataflowDsdUtility;
using DataBrowser.AC.Utility;
using DataBrowser.AC.Workers.Variables;
using DataBrowser.Domain.Entities.Hubs;
using DataBrowser.Domain.Entities.Nodes;
using DataBrowser.Domain.Interfaces.Repositories;
using DataBrowser.Interfaces.Cache;
using DataBrowser.Interfaces.Configuration;
using DataBrowser.Interfaces.Workers;
using DataBrowser.Interfaces.Workers.DataflowVariables;
using DataBrowser.Specifications.Nodes;

using Databrowser.API.EndPointConnector.Interfaces;
using Databrowser.API.INF.CoreService;
using Databrowser.Interfaces.CatalogGeoInfo;

using DataBrowserAPI.AC.Utility.Helpers.ExtMethod;
using DatabrowserAPI.AC.Serialization;
using DatabrowserAPI.Interfaces.Domain;
using DatabrowserAPI.Interfaces.RequestContext;
using DatabrowserAPI.INF.Domain.Models;
using DatabrowserAPI.INF.Domain.Models.Dto;

using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

using ArtefactEnumType = DatabrowserAPI.INF.Domain.Models.ArtefactType.ArtefactEnumType;
using ReferenceDetailEnumType = DatabrowserAPI.INF.Domain.Models.ArtefactType.ReferenceDetailEnumType;
using ResponseDetailEnumType = DatabrowserAPI.INF.Domain.Models.ArtefactType.ResponseDetailEnumType;

namespace DataBrowser.AC.Workers;

/// <summary>
/// Class for DataflowVariablesGeneratorService
/// </summary>
/// <seealso cref="DataBrowser.Interfaces.Workers.IDataflowVariablesGenerator" />
public class DataflowVariablesGenerator : IDataflowVariablesGenerator
{
    private readonly ILogger<DataflowVariablesGenerator> _logger;
    private readonly DataflowVariablesGeneratorWorkerConfig _dataflowVariablesGeneratorWorkerConfig;
    /// <summary>
    /// Exporter keys tried in this order by ExportNodeDataflowVariables; a key for which the
    /// factory returns null is logged and skipped, so either format can be absent without stopping
    /// the other.
    /// </summary>
    private readonly string[] _exporters = new[] { "EXCEL", "CSV" };
    private readonly IRepository<Node> _repositoryNodes;
    private readonly IRepository<Hub> _repositoryHub;
    private readonly IMapper _mapper;
    private readonly IRequestContext _requestContext;
    /// <summary>
    /// Rows for the current node and language only: replaced with a new list at the start of each
    /// language pass, appended to by the uncategorized loop, ProcessCategoriesAsync and
    /// ProcessDataflow, and read by ExportNodeDataflowVariables.
    /// </summary>
    private List<DataflowVariable> _dataflowVariables;
    private readonly IEndPointConnectorFactory _endPointConnectorFactory;
    /// <summary>
    /// When this is null, GenerateDataflowVariablesAsync returns after its first wake call, so
    /// ExportNodeDataflowVariables can rely on it being set.
    /// </summary>
    private readonly IVariablesExporterFactory? _variablesExporterFactory;
    private readonly IDatabrowserMemoryCache _dataBrowserMemoryCache;
    private readonly IDataBrowserCatalog _dataBrowserCatalog;
    private readonly INodeConfigService _nodeConfigService;
    private readonly ILoggerFactory _loggerFactory;
    /// <summary>
    /// Set only for catalogs that have categorized datasets; ProcessCategoriesAsync resolves each
    /// category's dataset identifiers to titles and sources through it.
    /// </summary>
    private Dictionary<string, DatasetModelView> _datasetMap;
    /// <summary>
    /// Counts ProcessDataflow calls over the instance's lifetime and is never reset between nodes
    /// or languages; it only feeds a log line. ProcessCategoriesAsync declares a local of the same
    /// name that hides it.
    /// </summary>
    private int datasetCounter;
    /// <summary>
    /// Read once from CurrentValue in the constructor, so this instance keeps the options it saw at
    /// construction time.
    /// </summary>
    private readonly GeneralConfig? _generalConfig;

    /// <summary>
    /// Initializes a new instance of the <see cref="DataflowVariablesGenerator" /> class.
    /// </summary>
    /// <param name="loggerFactory">The logger factory</param>
    /// <param name="dataflowVariablesGeneratorWorkerConfig">Dataflow variables generator worker config</param>
    /// <param name="repositoryNodes">Repository of nodes</param>
    /// <param name="repositoryHub">Repository of hub</param>
    /// <param name="mapper">The mapper</param>
    /// <param name="requestContext">Request Context information</param>
    /// <param name="endPointConnectorFactory">End point connector factory</param>
    /// <param name="dataBrowserMemoryCache">Data Browser Memory Cache</param>
    /// <param name="dataBrowserCatalog">AC Databrowser for Catalog Info</param>
    /// <param name="nodeConfigService">Node config service</param>
    /// <param name="variablesExporterFactory">Variables exporter factory</param>
    /// <param name="generalConfig">General Config</param>
    public DataflowVariablesGenerator(ILoggerFactory loggerFactory,
                                      IOptionsSnapshot<DataflowVariablesGeneratorWorkerConfig> dataflowVariablesGeneratorWorkerConfig,
                                      IRepository<Node> repositoryNodes,
                                      IRepository<Hub> repositoryHub,
                                      IMapper mapper,
                                      IRequestContext requestContext,
                                      IEndPointConnectorFactory endPointConnectorFactory,
                                      IDatabrowserMemoryCache dataBrowserMemoryCache,
                                      IDataBrowserCatalog dataBrowserCatalog,
                                      INodeConfigService nodeConfigService,
                                      IVariablesExporterFactory? variablesExporterFactory,
                                      IOptionsMonitor<GeneralConfig> generalConfig)
    {
        _loggerFactory = loggerFactory;
        _logger = loggerFactory.CreateLogger<DataflowVariablesGenerator>();
        // Both a missing options object and a null Value end up as null here, which the guard in
        // GenerateDataflowVariablesAsync turns into an early return.
        _dataflowVariablesGeneratorWorkerConfig = dataflowVariablesGeneratorWorkerConfig?.Value;
        _repositoryNodes = repositoryNodes;
        _repositoryHub = repositoryHub;
        _mapper = mapper;
        _requestContext = requestContext;
        _endPointConnectorFactory = endPointConnectorFactory;
        _dataBrowserMemoryCache = dataBrowserMemoryCache;
        _dataBrowserCatalog = dataBrowserCatalog;
        _nodeConfigService = nodeConfigService;
        _variablesExporterFactory = variablesExporterFactory;
        _generalConfig = generalConfig?.CurrentValue;
        datasetCounter = 0;
    }

    /// <summary>
    /// Generate Dataflow variablesAsync
    /// </summary>
    public async Task GenerateDataflowVariablesAsync()
    {

        _logger.LogDebug("Call GenerateDataflowVariablesAsync");
        // The wake call runs before the configuration checks, so the external URL is contacted
        // even when the worker then returns without doing anything.
        await WakeService();

        // Each guard returns with only a debug log: the run needs an exporter factory, a worker
        // config, at least one node code and at least one header.
        if (_variablesExporterFactory == null)
        {
            _logger.LogDebug("VariablesExporterFactory not configured");
            return;
        }

        if (_dataflowVariablesGeneratorWorkerConfig == null)
        {
            _logger.LogDebug("DataflowVariables Worker not configured");
            return;
        }

        if (_dataflowVariablesGeneratorWorkerConfig.Nodes == null || !_dataflowVariablesGeneratorWorkerConfig.Nodes.Any())
        {
            _logger.LogDebug("DataflowVariables Worker Nodes not configured");
            return;
        }

        if (_dataflowVariablesGeneratorWorkerConfig.Headers == null || !_dataflowVariablesGeneratorWorkerConfig.Headers.Any())
        {
            _logger.LogDebug("DataflowVariables Worker Headers not configured");
            return;
        }

        // An absent Dimensions setting becomes an empty list, in which case GetMeasureDimension's
        // fallback can never match and only dimensions typed Measure are used.
        _dataflowVariablesGeneratorWorkerConfig.Dimensions ??= new List<string>();

        // Upper-casing here pairs with the ToUpperInvariant on dimension Ids in
        // GetMeasureDimension, so a configured "indicator" matches a dimension with Id
        // "Indicator".
        _dataflowVariablesGeneratorWorkerConfig.Dimensions = _dataflowVariablesGeneratorWorkerConfig.Dimensions.Select(d => d.ToUpperInvariant()).ToList();

        //get supporteds languages
        var hub = await _repositoryHub.GetByIdAsync(1).ConfigureAwait(true);
        // These two languages are used when hub 1 is not found or its conversion gives no list.
        // Otherwise its supported languages replace them.
        List<string> langs = new() { "it", "en" };
        if (hub != null)
        {
            langs = hub.ConvertToHubDto(_mapper)?.SupportedLanguages ?? langs;
        }


        // Allows cached results for every catalog and artefact request in the run; the caller's
        // own setting is put back after all nodes are processed.
        _requestContext.OverwriteIgnoreCache(false);
        foreach (var nodeCode in _dataflowVariablesGeneratorWorkerConfig.Nodes)
        {
            // Node codes are handled one after another; a code with no matching node is logged and
            // skipped without touching the request context.
            var nodeInfo = await _repositoryNodes.FindAsync(new NodeByCodeSpecification(nodeCode)).ConfigureAwait(true);
            if (nodeInfo == null || !nodeInfo.Any())
            {
                _logger.LogDebug("Node with code {nodeCode} not found", nodeCode);
                continue;
            }

            // When the specification matches more than one node, only the first is used.
            var currentNode = nodeInfo[0];
            // Node id and code are placed in the shared request context so the calls made during
            // this node's passes read this node from it.
            _requestContext.OverwriteNodeId(currentNode.NodeId);
            _requestContext.OverwriteNodeCode(nodeCode);

            foreach (var lang in langs)
            {
                // A fresh list per language means each export receives only the rows built for
                // this node and this language.
                _dataflowVariables = new List<DataflowVariable>();
                // The language set here is what GetTranslateItem and AddIndicatorCode later use
                // when choosing labels.
                _requestContext.OverwriteUserLang(lang);

                _logger.LogInformation("Get catalog for node {nodeCode} and language {lang}", nodeCode, lang);
                var jsonCat = await _dataBrowserCatalog.GetNodeCatalog(currentNode.Type).ConfigureAwait(true);

                // A blank catalog skips this language entirely: nothing is exported and the wake
                // call at the end of the pass is not reached.
                if (String.IsNullOrWhiteSpace(jsonCat))
                {
                    _logger.LogInformation("Json Catalog for node {nodeCode} is null or empty", nodeCode);
                    continue;
                }

                NodeCatalogModelView nodeCatalog = DataBrowserJsonSerializer.DeserializeObject<NodeCatalogModelView>(jsonCat);
                // These two flags decide which branches below run; a catalog with only
                // uncategorized datasets and no category groups still goes through.
                var atLeastOneCategorizedDataset = nodeCatalog.DatasetMap != null && nodeCatalog.DatasetMap.Any();
                var atLeastOneNoCategorizedDataset = nodeCatalog.DatasetUncategorized != null && nodeCatalog.DatasetUncategorized.Any();

                // The three checks skip a language when the catalog has no datasets at all, has
                // categorized datasets but no groups, or has groups but no categorized datasets.
                if (!atLeastOneCategorizedDataset && !atLeastOneNoCategorizedDataset)
                {
                    _logger.LogInformation("Catalog for node {nodeCode} has no datasets", nodeCode);
                    continue;
                }

                if (atLeastOneCategorizedDataset && (nodeCatalog.CategoryGroups == null || !nodeCatalog.CategoryGroups.Any()))
                {
                    _logger.LogInformation("Catalog for node {nodeCode} has no CategoryGroups", nodeCode);
                    continue;
                }

                if (nodeCatalog.CategoryGroups != null && nodeCatalog.CategoryGroups.Any() && !atLeastOneCategorizedDataset)
                {
                    _logger.LogInformation("Catalog for node {nodeCode} has no Categorized Datasets", nodeCode);
                    continue;
                }

                if (atLeastOneCategorizedDataset)
                {
                    // Stored before the groups are walked because ProcessCategoriesAsync looks
                    // datasets up in this map rather than receiving it as an argument.
                    _datasetMap = nodeCatalog.DatasetMap;
                    foreach (var cg in nodeCatalog.CategoryGroups)
                    {
                        _logger.LogInformation("Proccesing Category Group {label}", cg.Label);
                        // The group label starts the category path, so it becomes the "atlas"
                        // value for every dataset found under this group.
                        await ProcessCategoriesAsync(cg.Categories, new List<string> { cg.Label }, currentNode.NodeId, nodeCode).ConfigureAwait(true);
                    }
                }

                if (atLeastOneNoCategorizedDataset)
                {
                    // Uncategorized datasets never pass through AddCategorization, so their atlas,
                    // theme and subtheme keep the empty values from CreateDataflowVariable.
                    foreach (var dataflow in nodeCatalog.DatasetUncategorized)
                    {
                        var dataflowId = dataflow.Identifier;
                        var dataflowTitle = dataflow.Title;
                        var dataflowSource = dataflow.Source;
                        var dataflowVariable = CreateDataflowVariable(dataflowId, dataflowTitle, dataflowSource);
                        // A failure is logged and the row is still added below with whatever was
                        // filled in before the error, so every listed dataflow yields at least one
                        // row.
                        try
                        {
                            await ProcessDataflow(dataflowId, dataflowVariable, currentNode.NodeId, nodeCode).ConfigureAwait(true);
                        }
                        catch (Exception ex)
                        {
                            _logger.LogError(ex, "Error during processing dataflow {id}", dataflowId);
                        }

                        _dataflowVariables.Add(dataflowVariable);
                    }
                }

                _logger.LogInformation("Export variables for node with code {nodeCode} and language {lang}", nodeCode, lang);
                // Export happens once per node and language, after both categorized and
                // uncategorized rows are collected.
                ExportNodeDataflowVariables(nodeCode, lang);
                // Reset service awake
                await WakeService();
            }

            _logger.LogInformation("End to generate dataflow variables for node with code {nodeCode}", nodeCode);
        }

        //restore information
        _requestContext.OverwriteIgnoreCache(_requestContext.IgnoreCacheFromCurrentContext);
        // Node id, node code and language are restored from the current context only after all
        // nodes, so during the run they always hold the last node and language processed.
        _requestContext.OverwriteNodeId(_requestContext.NodeIdFromCurrentContext);
        _requestContext.OverwriteNodeCode(_requestContext.NodeCodeFromCurrentContext);
        _requestContext.OverwriteUserLang(_requestContext.UserLangFromCurrentContext);

        _logger.LogInformation("END GenerateDataflowVariablesAsync");
    }

    /// <summary>
    /// Task to Wake Service
    /// </summary>
    private async Task WakeService()
    {
        // Waking is skipped when no ExternalRestUrl is configured, and a failure is only logged as
        // a warning, so it never stops generation.
        if (_generalConfig != null && !string.IsNullOrWhiteSpace(_generalConfig.ExternalRestUrl))
        {
            try
            {
                await WakeOperations.Wake(_generalConfig.ExternalRestUrl);
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "WakeService failed");
            }
        }
    }

    /// <summary>
    /// Create a Dataflow Varaible
    /// </summary>
    /// <param name="dataflowId"></param>
    /// <param name="dataflowTitle"></param>
    /// <param name="dataflowSource"></param>
    /// <returns></returns>
    private static DataflowVariable CreateDataflowVariable(string dataflowId, string dataflowTitle, string dataflowSource)
    {
        // Every row starts with the same nine keys; articolation, atlas, theme, subtheme and
        // timerange are empty here and set later by AddCategorization, GetArticolation and
        // GetTimeRange, while "indicator" starts as the title.
        var dataflowVariable = new DataflowVariable();
        dataflowVariable.AddValue("dataflowid", dataflowId);
        dataflowVariable.AddValue("title", dataflowTitle);
        dataflowVariable.AddValue("indicator", dataflowTitle);
        dataflowVariable.AddValue("articolation", "");
        dataflowVariable.AddValue("atlas", "");
        dataflowVariable.AddValue("theme", "");
        dataflowVariable.AddValue("subtheme", "");
        dataflowVariable.AddValue("timerange", "");
        dataflowVariable.AddValue("source", dataflowSource);

        return dataflowVariable;
    }

    /// <summary>
    /// Process categories and datasets authors
    /// </summary>
    /// <param name="categories">The categories</param>
    /// <param name="lstCategories">List of categories</param>
    /// <param name="nodeId">Node unique identifier</param>
    /// <param name="nodeCode">Node unique code</param>
    private async Task ProcessCategoriesAsync(List<CategoryModelView>? categories, List<string>? lstCategories, int nodeId, string nodeCode)
    {
        // A null or empty list ends this branch of the recursion.
        if (categories == null || !categories.Any())
        {
            return;
        }

        foreach (var category in categories)
        {
            // A new list per category keeps sibling categories from sharing path entries: under
            // group "G" with categories "A" and "C", A gets ["G","A"] and C gets ["G","C"], not
            // ["G","A","C"].
            List<string> localCategories = new(lstCategories);
            localCategories.Add(category.Label);
            // This local hides the field of the same name; it is just this category's identifier
            // count, used for the log line and to skip the inner loop.
            var datasetCounter = category.DatasetIdentifiers == null ? 0 : category.DatasetIdentifiers.Count;

            _logger.LogInformation("Proccesing Category {label} with {n} datasets", category.Label, datasetCounter);
            if (datasetCounter > 0)
            {
                foreach (var dataflowId in category.DatasetIdentifiers)
                {
                    _logger.LogInformation("Proccesing dataflow {dataflowId}", dataflowId);
                    // Identifiers missing from the catalog's dataset map produce no row and are
                    // only logged at debug level.
                    if (_datasetMap.TryGetValue(dataflowId, out DatasetModelView? value))
                    {
                        var dataflowTitle = value.Title;
                        var dataflowSource = value.Source;

                        // A dataset listed under several categories yields one separate row per
                        // category path, each with its own categorization.
                        var dataflowVariable = CreateDataflowVariable(dataflowId, dataflowTitle, dataflowSource);
                        try
                        {
                            // A copy is passed because AddCategorization removes entries from the
                            // list it receives; passing localCategories itself would empty it
                            // before the recursive call below.
                            AddCategorization(dataflowVariable, new List<string>(localCategories));
                            await ProcessDataflow(dataflowId, dataflowVariable, nodeId, nodeCode).ConfigureAwait(true);
                        }
                        catch (Exception ex)
                        {
                            _logger.LogError(ex, "Error during processing dataflow {dataflowId}", dataflowId);
                        }

                        _dataflowVariables.Add(dataflowVariable);
                    }
                    else
                    {
                        _logger.LogDebug("Dataset {dataflowId} not found in dataset map", dataflowId);
                    }
                }
            }

            // Children are visited after this category's own datasets, depth first, and extend the
            // path built above.
            await ProcessCategoriesAsync(category.ChildrenCategories, localCategories, nodeId, nodeCode).ConfigureAwait(true);
        }
    }

    /// <summary>
    /// Process dataflow variables
    /// </summary>
    /// <param name="dataflowId">Dataflow unique identifier</param>
    /// <param name="dataflowVariable">Dataflow variable</param>
    /// <param name="nodeId">Node unique identifier</param>
    /// <param name="nodeCode">Node unique code</param>
    private async Task ProcessDataflow(string dataflowId, DataflowVariable dataflowVariable, int nodeId, string nodeCode)
    {
        // The node is set in the request context again before the metadata calls, which receive
        // _requestContext through DataflowUtility.
        _requestContext.OverwriteNodeId(nodeId);
        _requestContext.OverwriteNodeCode(nodeCode);

        // Reset service awake
        await WakeService();

        // Incremented before the metadata fetch, so dataflows whose metadata fails are counted
        // too.
        datasetCounter++;
        _logger.LogInformation("Dataflow Counter: {datasetCounter}", datasetCounter);

        DataflowMetadata? dataflowMetadata;
        try
        {
            // When metadata cannot be fetched, the row keeps only the values from
            // CreateDataflowVariable and categorization; the caller still adds it.
            dataflowMetadata = await GetDataflowMetadata(dataflowId).ConfigureAwait(true);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error getting dataflow metadata");
            return;
        }

        _logger.LogInformation("GetMeasureDimension for dataflow {dataflowId}", dataflowId);
        // Picks the dimension whose codes become indicator rows; it is also excluded from the
        // articolation list below.
        var measureDimension = GetMeasureDimension(dataflowMetadata.Dsd.Dimensions);

        _logger.LogInformation("GetArticolation for dataflow {dataflowId}", dataflowId);
        // Articolation is filled before indicator rows are cloned so each clone inherits the same
        // articolation value.
        await GetArticolation(measureDimension?.Id, dataflowVariable, dataflowMetadata).ConfigureAwait(true);
        // Get Dataflow/Indicators pair
        List<DataflowVariable> toProcessDataflows = new List<DataflowVariable>() { dataflowVariable };
        var idMeasureDimension = "";
        if (measureDimension != null)
        {
            idMeasureDimension = measureDimension.Id;

            // Get Indicators
            _logger.LogInformation("Get Indicators for dataflow {dataflowId}", dataflowId);
            var indicators = await GetIndicators(measureDimension, dataflowMetadata).ConfigureAwait(true);

            // With indicators [A, B, C], A is set on the original row and B and C go on clones
            // added to _dataflowVariables here; the caller adds the original after this method
            // returns, and all three rows get a time range.
            if (indicators != null && indicators.Any())
            {
                // If exist multiple indicators
                // Then set the first in the dataset variable
                var firstIndicator = indicators.First();
                dataflowVariable.AddIndicatorCode(firstIndicator, _requestContext.UserLang);

                indicators = indicators.Skip(1).ToList();

                if (indicators.Any())
                {
                    // Load reamining ones in different rows
                    foreach (var indicator in indicators)
                    {
                        // Clones copy the row's values at this point, so each later gets its own
                        // time range restricted to its own indicator.
                        var indicatorDataflowVariable = DataflowVariable.CloneValues(dataflowVariable);
                        indicatorDataflowVariable.AddIndicatorCode(indicator, _requestContext.UserLang);
                        _dataflowVariables.Add(indicatorDataflowVariable);
                        toProcessDataflows.Add(indicatorDataflowVariable);
                    }
                }
            }
        }


        // Without a time-period dimension no constraint request is made and every row keeps an
        // empty "timerange".
        var timePeriodDimension = dataflowMetadata.Dsd.Dimensions.FirstOrDefault(d => d.Type == DimensionType.TimePeriod);
        if (timePeriodDimension != null)
        {
            // Get TimeRange
            _logger.LogInformation("GetTimeRange for dataflow {dataflowId}", dataflowId);
            await GetTimeRange(toProcessDataflows, dataflowMetadata, timePeriodDimension.Id, idMeasureDimension).ConfigureAwait(true);
        }
    }

    /// <summary>
    /// Add categorization
    /// </summary>
    /// <param name="dataflowVariable">Dataflow</param>
    /// <param name="localCategories">List of categories</param>
    private static void AddCategorization(DataflowVariable dataflowVariable, List<string>? localCategories)
    {
        // Consumes the list in place: the first entry is atlas, the second is theme, and any
        // remaining entries are joined with commas as subtheme, so ["G","A","B","C"] gives atlas
        // "G", theme "A", subtheme "B,C".
        if (localCategories != null && localCategories.Any())
        {
            var atlas = localCategories.First();
            dataflowVariable.AddValue("atlas", atlas);
            localCategories.RemoveAt(0);

            if (localCategories.Any())
            {
                var theme = localCategories.First();
                dataflowVariable.AddValue("theme", theme);
                localCategories.RemoveAt(0);

                if (localCategories.Any())
                {
                    var subtheme = String.Join(',', localCategories);
                    dataflowVariable.AddValue("subtheme", subtheme);
                }
            }
        }
    }

    /// <summary>
    /// Get dataflow metadata 
    /// </summary>
    /// <param name="dataflowId">Dataflow unique identifier</param>
    /// <returns>DataflowMetadata</returns>
    private async Task<DataflowMetadata?> GetDataflowMetadata(string dataflowId)
    {
        _logger.LogInformation("GetDataflowMetadata for dataflow {dataflowId}", dataflowId);

        // The catalog identifier is converted to the dataflow id form that DataflowUtility expects
        // before the dataflow is requested.
        var dataflowIdConverted = DataBrowserAPI.AC.Utility.RequestAdapter.ConvertDataflowUriToDataflowId(dataflowId);
        // The result supplies both the dataflow and the endpoint connector used for every later
        // artefact request for this dataflow.
        var dataflow = await DataflowUtility.GetDataflowAndRelatedArtefacts(_nodeConfigService, _endPointConnectorFactory, _requestContext, dataflowIdConverted, _dataBrowserMemoryCache, _loggerFactory, true, ReferenceDetailEnumType.None, ResponseDetailEnumType.ReferencePartial, null).ConfigureAwait(true);

        var endPointConnector = dataflow.EndPointConnector;
        var dataflowT = dataflow.Dataflow;
        Dsd? dsd = null;
        List<Codelist>? enumeratedList = null;
        List<ConceptScheme>? conceptSchemes = null;

        // If the dataflow is not returned, the metadata comes back with a null Dsd, codelists and
        // concept schemes.
        if (dataflowT != null)
        {
            try
            {
                // First attempt asks for the structure with its codelists; any exception is
                // swallowed, leaving enumeratedList null so the else branch below is taken.
                var dsdAndCodelist = await endPointConnector.GetArtefactAsync(ArtefactEnumType.Dsd, dataflowT.DataStructureRef.Id, ReferenceDetailEnumType.Specific, ResponseDetailEnumType.Full, full: true, useStubArtefacts: true, children: ArtefactEnumType.Codelist).ConfigureAwait(true);
                enumeratedList = dsdAndCodelist.Codelists;
            }
            catch (Exception)
            {
            }

            // When codelists were obtained, a second request adds the concept schemes and the
            // structure is taken from that response.
            if (enumeratedList != null)
            {
                var dsdWithConceptSchemes = await endPointConnector.GetArtefactAsync(ArtefactEnumType.Dsd, dataflowT.DataStructureRef.Id, ReferenceDetailEnumType.Specific, ResponseDetailEnumType.ReferencePartial, full: true, useStubArtefacts: true, children: ArtefactEnumType.ConceptScheme);
                dsd = dsdWithConceptSchemes.Dsds?.FirstOrDefault();
                conceptSchemes = dsdWithConceptSchemes.ConceptSchemes;
            }
            else
            {
                // Otherwise one request with children references supplies the structure, concept
                // schemes and codelists together.
                var dsdWithAllCodelistFull = await endPointConnector.GetArtefactAsync(ArtefactEnumType.Dsd, dataflowT.DataStructureRef.Id, ReferenceDetailEnumType.Children, ResponseDetailEnumType.AllCompleteStubs, full: true, useStubArtefacts: true);
                dsd = dsdWithAllCodelistFull.Dsds?.FirstOrDefault();
                conceptSchemes = dsdWithAllCodelistFull.ConceptSchemes;
                enumeratedList = dsdWithAllCodelistFull.Codelists;
            }
        }

        // Any of these members can be null depending on which requests succeeded.
        return new DataflowMetadata
        {
            Dataflow = dataflowT,
            Dsd = dsd,
            EndPointConnector = endPointConnector,
            CodeListsStubs = enumeratedList,
            ConceptSchemes = conceptSchemes
        };
    }

    /// <summary>
    /// Get Measure Dimension from Dataflow
    /// </summary>
    /// <param name="dimensions">The dimensions</param>
    /// <returns>The measure dimension or default value</returns>
    private Dimension? GetMeasureDimension(List<Dimension> dimensions)
    {
        // A dimension typed Measure wins; otherwise the first dimension whose upper-cased Id is in
        // the configured list is used, and null is returned when neither exists.
        var measureDimension = dimensions.FirstOrDefault(d => d.Type == DimensionType.Measure);
        measureDimension = measureDimension ?? dimensions.FirstOrDefault(d => _dataflowVariablesGeneratorWorkerConfig.Dimensions.Contains(d.Id.ToUpperInvariant()));
        return measureDimension;
    }

    /// <summary>
    /// Get articolation dimension
    /// </summary>
    /// <param name="idMeasureDimension">Unique identifie of the Measure dimension</param>
    /// <param name="dataflowVariable">Dataflow variable</param>
    /// <param name="dataflowMetadata">Dataflow metadata</param>
    private async Task GetArticolation(string? idMeasureDimension, DataflowVariable dataflowVariable, DataflowMetadata dataflowMetadata)
    {
        // Builds one label per visible dimension, in structure order, and stores them comma-joined
        // under "articolation".
        List<string> lstArticolations = new List<string>();
        // Dimensions returned as hidden by DataflowUtility for this dataflow and structure are
        // left out of the list.
        var dimensionsToHide = DataflowUtility.GetCriteriaToHideForStructure(dataflowMetadata.Dataflow, dataflowMetadata.Dsd, null);
        List<Dimension> dimensions = dataflowMetadata.Dsd.Dimensions.Where(d => !dimensionsToHide.Contains(d.Id)).ToList();

        foreach (var dimension in dimensions)
        {
            // The comparison is case-sensitive, and a null measure id matches nothing, so in that
            // case no dimension is skipped.
            if (dimension.Id.Equals(idMeasureDimension))
            {
                continue;
            }

            var articolation = dimension.Id;
            // Dimensions not represented by a codelist contribute their raw Id.
            if (dimension.Representation != null && dimension.Representation.RefType == ArtefactEnumType.Codelist)
            {
                Dictionary<string, string>? multiLangArticolation = new();

                if (dimension.ConceptRef != null)
                {

                    if (dataflowMetadata.ConceptSchemes != null)
                    {
                        var split_conceptId = dimension.ConceptRef.Id.Split('+');
                        var conId = split_conceptId[0];
                        var conceptId = dimension.ConceptRef.FullId;
                        var conItemId = split_conceptId[2];
                        // Looks for a concept scheme whose Id equals the concept reference Id, and
                        // within it an item whose Id equals the reference's FullId; the item's
                        // names, keyed by lower-cased language, become the label candidates.
                        var matchingCode = dataflowMetadata.ConceptSchemes.Where(cs => cs.Id.Equals(dimension.ConceptRef.Id)).SelectMany(x => x.Items).FirstOrDefault(x => x.Id == conceptId);
                        if (matchingCode?.Names != null)
                        {
                            multiLangArticolation = matchingCode.Names.ToDictionary(x => x.Key.ToLowerInvariant(), x => x.Value);
                        }
                    }
                }

                // A time-period dimension never consults codelists: it uses the concept names if
                // found, otherwise its own Id stored under the current language.
                if (dimension.Type == DimensionType.TimePeriod)
                {
                    if (!multiLangArticolation.Any())
                    {
                        multiLangArticolation[_requestContext.UserLang] = dimension.Id;
                    }

                    articolation = multiLangArticolation.GetTranslateItem(_requestContext.UserLang);
                    lstArticolations.Add(articolation);
                    continue;
                }

                // Concept names take priority; the codelist lookup below runs only when no concept
                // name was found.
                if (multiLangArticolation.Any())
                {
                    articolation = multiLangArticolation.GetTranslateItem(_requestContext.UserLang);
                    lstArticolations.Add(articolation);
                    continue;
                }
                // Codelist stubs are matched case-insensitively by the representation Id; when
                // none matches, the codelist is requested from the endpoint, and its names are
                // used if found, otherwise the dimension Id stays.
                var enumeratedCodelist = dataflowMetadata.CodeListsStubs?.Where(i => i.Id.Equals(dimension.Representation.Id, StringComparison.InvariantCultureIgnoreCase)).SingleOrDefault();
                if (enumeratedCodelist == null)
                {
                    var codelist = await dataflowMetadata.EndPointConnector.GetArtefactAsync(ArtefactEnumType.Codelist, dimension.Representation.Id, ReferenceDetailEnumType.None, ResponseDetailEnumType.Full, full: true).ConfigureAwait(true);
                    enumeratedCodelist = codelist?.Codelists?.FirstOrDefault();
                }

                if (enumeratedCodelist != null)
                {
                    multiLangArticolation = enumeratedCodelist.Names;
                }

                if (multiLangArticolation.Any())
                {
                    articolation = multiLangArticolation.GetTranslateItem(_requestContext.UserLang);
                }
            }

            lstArticolations.Add(articolation);
        }

        // For dimensions INDICATOR (the measure), FREQ (codelist with names) and CUSTOM (no
        // codelist), the value is the translated FREQ name followed by ",CUSTOM".
        dataflowVariable.AddValue("articolation", String.Join(',', lstArticolations));
    }

    /// <summary>
    /// Get indicators
    /// </summary>
    /// <param name="measureDimension">Dimension to find</param>
    /// <param name="dataflowMetadata">Dataflow metadata</param>
    /// <returns>List of indicators string</returns>
    private static async Task<List<Code>?> GetIndicators(Dimension measureDimension, DataflowMetadata dataflowMetadata)
    {
        // Returns the codes of the criteria computed for the measure dimension, or null when there
        // are none, which the caller treats the same as an empty list.
        List<Code>? indicators = null;

        //Get filter for member
        var filterMeasureDimension = await CodelistUtils.GetMeasureDimensionCriteria(dataflowMetadata.EndPointConnector, dataflowMetadata.Dataflow, dataflowMetadata.Dsd, measureDimension, null);

        if (filterMeasureDimension != null && filterMeasureDimension.Values != null && filterMeasureDimension.Values.Any())
        {
            indicators = filterMeasureDimension.Values;
        }

        return indicators;
    }

    /// <summary>
    /// Evaluate time range
    /// </summary>
    /// <param name="toProcessDataflows">List of dataflow</param>
    /// <param name="dataflowMetadata">Dataflow metadata</param>
    /// <param name="idTimeDimension">Unique identifier of the time dimension</param>
    /// <param name="measureDimensionId">Unique identifier of the measure dimension</param>
    private static async Task GetTimeRange(List<DataflowVariable> toProcessDataflows, DataflowMetadata dataflowMetadata, string idTimeDimension, string measureDimensionId)
    {
        // Makes one constraint request per row, so a dataflow with three indicators costs three
        // requests.
        foreach (var dataflowToProcess in toProcessDataflows)
        {
            // Get the filter criterias
            List<FilterCriteria> filterCriteria = new();
            // Rows carrying an indicator are restricted to that indicator on the measure
            // dimension; other rows get the unfiltered range of the whole dataflow.
            if (dataflowToProcess.HasIndicator && !string.IsNullOrEmpty(measureDimensionId))
            {
                var filterCriteriaItem = new FilterCriteria
                {
                    FilterValues = new List<string> { dataflowToProcess.IndicatorId },
                    Id = measureDimensionId
                };

                filterCriteria.Add(filterCriteriaItem);
            }

            await GetTimeRange(dataflowToProcess, dataflowMetadata, idTimeDimension, filterCriteria).ConfigureAwait(true);
        }
    }

    /// <summary>
    /// Evaluate time range
    /// </summary>
    /// <param name="dataflowVariable">DataflowVariable to evaluate time range</param>
    /// <param name="dataflowMetadata">Dataflow metadata</param>
    /// <param name="idTimeDimension">Unique identifier of the time dimension</param>
    /// <param name="filterCriteria">Constrain filters for panorama</param>
    private static async Task GetTimeRange(DataflowVariable dataflowVariable, DataflowMetadata dataflowMetadata, string idTimeDimension, List<FilterCriteria> filterCriteria)
    {
        var timeRange = "";

        // Asks for the constraint on the time dimension under the given filters; only the first
        // returned criteria is read.
        var timeConstraint = await dataflowMetadata.EndPointConnector.GetCodeListConstraintFilterAsync(dataflowMetadata.Dataflow, dataflowMetadata.Dsd, null, idTimeDimension, filterCriteria, false).ConfigureAwait(true);
        var timeCriteria = timeConstraint.Criterias?.FirstOrDefault();
        if (timeCriteria != null)
        {
            // Start and end are recognized by the English name of each value beginning with
            // "Start" or "End", ignoring case; the value Id is parsed as a date and ignored if
            // parsing fails.
            var startPeriodCode = timeCriteria.Values.Where(i => i.Names["en"].StartsWith("Start", StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
            DateTime? startDate = null;
            if (startPeriodCode != null && DateTime.TryParse(startPeriodCode.Id, out var startTime))
            {
                startDate = startTime;
            }

            var endPeriodCode = timeCriteria.Values.Where(i => i.Names["en"].StartsWith("End", StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
            DateTime? endDate = null;
            if (endPeriodCode != null && DateTime.TryParse(endPeriodCode.Id, out var endTime))
            {
                endDate = endTime;
            }

            // With neither date parsed, the method returns without writing, leaving the
            // "timerange" value the row already has.
            if (!startDate.HasValue && !endDate.HasValue)
            {
                return;
            }

            // A one-sided range reuses the known date on both sides, so a start of 1 January 2010
            // alone yields "01/01/2010 - 01/01/2010".
            if (!startDate.HasValue)
            {
                startDate = endDate;
            }

            if (!endDate.HasValue)
            {
                endDate = startDate;
            }

            // Invariant culture keeps the day/month/year output the same whatever the thread
            // culture.
            timeRange = startDate.Value.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) + " - " + endDate.Value.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        }

        // When no time criteria come back, an empty string is written.
        dataflowVariable.AddValue("timerange", timeRange);
    }

    /// <summary>
    /// Export dataflow variables
    /// </summary>
    /// <param name="nodeCode">Node unique identifier</param>
    /// <param name="lang">Language</param>
    private void ExportNodeDataflowVariables(string nodeCode, string lang)
    {
        // Rows are sorted by their "dataflowid" value; the sort is stable, so rows of one dataflow
        // keep insertion order, which puts cloned indicator rows before the original row added
        // afterwards by the caller.
        var orderedDataflowVariables = _dataflowVariables.OrderBy(dfv => dfv.Values.First(v => v.Key.Equals("dataflowid", StringComparison.InvariantCultureIgnoreCase)).Value).ToList();

        foreach (var exporterType in _exporters)
        {
            _logger.LogDebug("Searching for exporter {exporterType}", exporterType);
            // The factory is asked for each exporter on every call, so exporters are resolved once
            // per node and language.
            var exporter = _variablesExporterFactory.GetExporter(exporterType);
            if (exporter != null)
            {
                _logger.LogDebug("Exporter for {exporterType} found", exporterType);
                // Headers are the configured list, known to be non-empty from the checks at the
                // start of GenerateDataflowVariablesAsync.
                exporter.Export(nodeCode, lang, orderedDataflowVariables, _dataflowVariablesGeneratorWorkerConfig.Headers);
            }
            else
            {
                _logger.LogDebug("Variables Exporter for {exporterType} not defined", exporterType);
            }
        }
    }
}
