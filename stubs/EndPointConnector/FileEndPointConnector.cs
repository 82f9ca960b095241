// Stand-in for the SDMX web service of a node (see README). It answers from two files in the
// node's endpoint folder: artefacts.json (an ArtefactContainer: dataflows, DSDs, codelists,
// concept schemes, category schemes and categorisations) and observations.json (dataflow id to
// rows of component id to value, the value under OBS_VALUE).
namespace Databrowser.API.EndPointConnector.Stub
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using Databrowser.API.EndPointConnector.Interfaces;
    using DatabrowserAPI.Interfaces.Dto;
    using DatabrowserAPI.INF.Domain.Models;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using static DatabrowserAPI.INF.Domain.Models.ArtefactType;

    public partial class FileEndPointConnector : IEndPointConnector
    {
        private const string ValueKey = "OBS_VALUE";
        private static readonly JsonSerializerSettings Settings = new() { Converters = { new StringEnumConverter() } };
        private readonly string _folder;

        public FileEndPointConnector(string folder)
        {
            _folder = folder;
        }

        public bool TryUseCache { get; set; }

        // The artefacts of the type with the id ("all" or empty for every one), and with
        // Children, ChildParent, Specific or Dependencies the ones they refer to (a dataflow its
        // DSD, a DSD its codelists and concept schemes, a categorisation its dataflow and
        // category scheme); All and Descendants follow those references to the end. children
        // keeps only the referred artefacts of that type.
        public Task<ArtefactContainer?> GetArtefactAsync(ArtefactEnumType type, string id,
            ReferenceDetailEnumType refDetail = ReferenceDetailEnumType.None,
            ResponseDetailEnumType respDetail = ResponseDetailEnumType.Full,
            bool full = false, bool useStubArtefacts = false, ArtefactEnumType? children = null)
        {
            var all = Read<ArtefactContainer>("artefacts.json") ?? new ArtefactContainer();
            var result = Find(all, type, id);
            if (refDetail is not (ReferenceDetailEnumType.None or ReferenceDetailEnumType.Self
                or ReferenceDetailEnumType.Ancestor or ReferenceDetailEnumType.Base))
            {
                var references = new ArtefactContainer();
                AddReferences(all, result, references, refDetail is ReferenceDetailEnumType.All or ReferenceDetailEnumType.Descendants);
                result.MergeWith(children.HasValue ? Find(references, children.Value, null) : references);
            }
            return Task.FromResult<ArtefactContainer?>(Distinct(result));
        }

        public Task<DataflowData> GetDataflowDataAsync(Dataflow dataflow, Dsd dsd, List<FilterCriteria> criteria, int? lastNObservations)
        {
            var observations = Read<Dictionary<string, List<Dictionary<string, string>>>>("observations.json");
            var rows = observations != null && observations.TryGetValue(dataflow.Id, out var found) ? found : new List<Dictionary<string, string>>();
            rows = rows.Where(row => criteria == null || criteria.All(c => c.FilterValues == null || !c.FilterValues.Any()
                || (row.TryGetValue(c.Id, out var value) && c.FilterValues.Contains(value)))).ToList();

            var timeId = dsd?.Dimensions?.FirstOrDefault(d => d.Type == DimensionType.TimePeriod)?.Id;
            if (lastNObservations > 0 && timeId != null)
            {
                // A series is the rows with the same values apart from the time and the value.
                rows = rows.GroupBy(row => string.Join("|", row.Where(kv => kv.Key != timeId && kv.Key != ValueKey).OrderBy(kv => kv.Key).Select(kv => kv.Value)))
                    .SelectMany(series => series.OrderByDescending(row => row.GetValueOrDefault(timeId)).Take(lastNObservations.Value).Reverse())
                    .ToList();
            }
            return Task.FromResult(new DataflowData { DataflowId = dataflow.Id, Observations = rows });
        }

        private T Read<T>(string fileName)
        {
            var path = Path.Combine(_folder, fileName);
            return File.Exists(path) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(path), Settings) : default;
        }

        private static ArtefactContainer Find(ArtefactContainer all, ArtefactEnumType type, string id)
        {
            bool Match(string artefactId) => string.IsNullOrEmpty(id) || id.Equals("all", StringComparison.OrdinalIgnoreCase) || artefactId == id;
            return type switch
            {
                ArtefactEnumType.Dataflow => new ArtefactContainer { Dataflows = all.Dataflows?.Where(a => Match(a.Id)).ToList() ?? new() },
                ArtefactEnumType.Dsd => new ArtefactContainer { Dsds = all.Dsds?.Where(a => Match(a.Id)).ToList() ?? new() },
                ArtefactEnumType.Codelist => new ArtefactContainer { Codelists = all.Codelists?.Where(a => Match(a.Id)).ToList() ?? new() },
                ArtefactEnumType.ConceptScheme => new ArtefactContainer { ConceptSchemes = all.ConceptSchemes?.Where(a => Match(a.Id)).ToList() ?? new() },
                ArtefactEnumType.CategoryScheme => new ArtefactContainer { CategorySchemes = all.CategorySchemes?.Where(a => Match(a.Id)).ToList() ?? new() },
                _ => new ArtefactContainer { Categorisations = all.Categorisations?.Where(a => Match(a.Id)).ToList() ?? new() }
            };
        }

        private static void AddReferences(ArtefactContainer all, ArtefactContainer from, ArtefactContainer into, bool toTheEnd)
        {
            var found = new ArtefactContainer();
            foreach (var dataflow in from.Dataflows?.Where(d => d.DataStructureRef != null) ?? Enumerable.Empty<Dataflow>())
            {
                found.MergeWith(Find(all, ArtefactEnumType.Dsd, dataflow.DataStructureRef.Id));
            }
            foreach (var dimension in from.Dsds?.SelectMany(d => d.Dimensions ?? new()) ?? Enumerable.Empty<Dimension>())
            {
                if (dimension.Representation?.RefType == ArtefactEnumType.Codelist)
                {
                    found.MergeWith(Find(all, ArtefactEnumType.Codelist, dimension.Representation.Id));
                }
                if (dimension.ConceptRef != null)
                {
                    found.MergeWith(Find(all, ArtefactEnumType.ConceptScheme, dimension.ConceptRef.Id));
                }
            }
            foreach (var categorisation in from.Categorisations ?? new())
            {
                found.MergeWith(Find(all, ArtefactEnumType.Dataflow, categorisation.DataflowId));
                found.MergeWith(Find(all, ArtefactEnumType.CategoryScheme, categorisation.CategorySchemeId));
            }
            into.MergeWith(found);
            if (toTheEnd && (found.Dataflows?.Any() == true || found.Dsds?.Any() == true))
            {
                AddReferences(all, found, into, true);
            }
        }

        private static ArtefactContainer Distinct(ArtefactContainer container)
        {
            container.Dataflows = container.Dataflows?.Distinct().ToList();
            container.Dsds = container.Dsds?.Distinct().ToList();
            container.Codelists = container.Codelists?.Distinct().ToList();
            container.ConceptSchemes = container.ConceptSchemes?.Distinct().ToList();
            container.CategorySchemes = container.CategorySchemes?.Distinct().ToList();
            container.Categorisations = container.Categorisations?.Distinct().ToList();
            return container;
        }
    }
}
