/*
 * Asks the endpoint which measure-dimension codes the current filters still allow. When the
 * dimension is coded, its codelist is loaded first so the constraint call can attach names.
 */
namespace DataBrowser.AC.Utility
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Databrowser.API.EndPointConnector.Interfaces;
    using DatabrowserAPI.INF.Domain.Models;

    /// <summary>
    /// Stateless helpers taking the connector and artefacts as arguments.
    /// </summary>
    public static class CodelistUtils
    {
        // The codes of the measure dimension that the endpoint's constraint holds for the
        // criteria, with their names from the dimension's codelist.
        public static async Task<Criteria?> GetMeasureDimensionCriteria(IEndPointConnector endPointConnector, Dataflow dataflow, Dsd dsd, Dimension measureDimension, List<FilterCriteria>? criteria)
        {
            Codelist? codelist = null;
            // A dimension not represented by a codelist passes a null codelist to the constraint
            // call.
            if (measureDimension.Representation?.RefType == ArtefactType.ArtefactEnumType.Codelist)
            {
                var codelists = await endPointConnector.GetArtefactAsync(ArtefactType.ArtefactEnumType.Codelist, measureDimension.Representation.Id).ConfigureAwait(true);
                codelist = codelists?.Codelists?.FirstOrDefault();
            }
            // Null criteria are sent as an empty list, meaning no filters.
            var constraint = await endPointConnector.GetCodeListConstraintFilterAsync(dataflow, dsd, codelist, measureDimension.Id, criteria ?? new List<FilterCriteria>(), false).ConfigureAwait(true);
            // Null when the constraint has no entry for the measure dimension's id.
            return constraint?.Criterias?.FirstOrDefault(c => c.Id == measureDimension.Id);
        }
    }
}
