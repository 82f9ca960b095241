/*
 * Bundles a node with its dashboards as ItemContainerDto lists, its views and templates as
 * ViewTemplateDto lists, and a version number.
 */
using System.Collections.Generic;
using DataBrowser.Domain.Dtos;
using Databrowser.API.INF.Domain.Models.Dto.ViewTemplate;

namespace ItemContainers.Domain.Dtos.ImportDto;

public class ExportNodeDto
{
    public NodeDto Node { get; set; }
    public List<ItemContainerDto> Dashboard { get; set; }
    public List<ViewTemplateDto> View { get; set; }
    public List<ViewTemplateDto> Template { get; set; }
    public int ImportNodeVersion { get; set; }
}
