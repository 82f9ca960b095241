/*
 * Pairs catalog data, held as one string, with a list of extras.
 */
using System.Collections.Generic;
using DataBrowser.Domain.Dtos;
using Newtonsoft.Json;

namespace ItemContainers.Domain.Dtos;

public class NodeCatalogConfModelView
{
    public string NodeCatalogModelView { get; set; }
    public List<ExtraDto> Extras { get; set; }
}
