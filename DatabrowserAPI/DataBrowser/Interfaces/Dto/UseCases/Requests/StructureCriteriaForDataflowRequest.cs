namespace DataBrowser.Interfaces.Dto.UseCases.Requests
{
    using DataBrowser.Interfaces.Dto.UseCases.Responses;
    using MediatR;

    // The structure settings of a dataflow of the context node.
    public class StructureCriteriaForDataflowRequest : IRequest<StructureCriteriaForDataflowResponse>
    {
        public string DataflowId { get; set; }
        public int? ViewId { get; set; }
        public int? SourceNodeId { get; set; }
    }
}
