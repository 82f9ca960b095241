namespace DataBrowser.Domain.Dtos
{
    using Databrowser.API.INF.Domain.Models.Dto.ViewTemplate;

    // A view as read from an import file.
    public class ImportViewDto : ViewTemplateDto
    {
    }
}
