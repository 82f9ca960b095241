/*
 * Whether a saved template is a single view or a workspace.
 */
namespace Databrowser.API.INF.Domain.Models.Dto.ViewTemplate
{
    public enum ViewTemplateType
    {
        View,
        Workspace
    }
}
