/*
 * Reply to StructureCriteriaForDataflowRequest, with an optional LastNObservations.
 */
namespace DataBrowser.Interfaces.Dto.UseCases.Responses
{
    public class StructureCriteriaForDataflowResponse
    {
        public int? LastNObservations { get; set; }
    }
}
