// Stand-in for the SDMX web service of a node (see README): the constraints, worked out from the
// observations of observations.json.
namespace Databrowser.API.EndPointConnector.Stub
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using DatabrowserAPI.INF.Domain.Models;

    public partial class FileEndPointConnector
    {
        public async Task<ArtefactContainer> GetCodeListConstraintFilterAsync(Dataflow dataflow, Dsd dsd, Codelist? codelist, string componentId, List<FilterCriteria> criteria, bool useCache)
        {
            var rows = (await GetDataflowDataAsync(dataflow, dsd, criteria, null)).Observations;
            var values = rows.Select(row => row.GetValueOrDefault(componentId)).Where(v => v != null).Distinct().OrderBy(v => v).ToList();
            var codes = values.Select(v => codelist?.Items?.FirstOrDefault(c => c.Id == v) ?? new Code { Id = v }).ToList();
            if (values.Any() && dsd?.Dimensions?.FirstOrDefault(d => d.Id == componentId)?.Type == DimensionType.TimePeriod)
            {
                codes = new List<Code> { Period("StartPeriod", values.First(), false), Period("EndPeriod", values.Last(), true) };
            }
            return new ArtefactContainer { Criterias = new List<Criteria> { new Criteria { Id = componentId, Values = codes } } };
        }

        // The first or the last day of a period written as yyyy, yyyy-MM or yyyy-MM-dd.
        private static Code Period(string name, string period, bool end)
        {
            var parts = period.Split('-').Select(int.Parse).ToArray();
            var first = new DateTime(parts[0], parts.Length > 1 ? parts[1] : 1, parts.Length > 2 ? parts[2] : 1);
            var last = parts.Length > 2 ? first : parts.Length > 1 ? first.AddMonths(1).AddDays(-1) : first.AddYears(1).AddDays(-1);
            return new Code { Id = (end ? last : first).ToString("yyyy-MM-dd"), Names = new Dictionary<string, string> { ["en"] = name } };
        }
    }
}
