/*
 * Transfer shapes for a filter and its levels. Each FilterLevelDto holds a label map and a Values
 * map from a string key to lists of ValueLevelDto entries. FilterValueDto pairs a language with a
 * value.
 */
using ItemContainers.Domain.Entities.Filters;

namespace ItemContainers.Domain.Dtos;

public class FilterDto
{
    public int? Id { get; set; }
    public string Code { get; set; }
    public Dictionary<string, string> Name { get; set; }
    public List<FilterLevelDto> Levels { get; set; }
}

public class FilterLevelDto
{
    public int Level { get; set; }
    public string ParentId { get; set; }
    public Dictionary<string, string> Label { get; set; }
    public Dictionary<string, List<ValueLevelDto>> Values { get; set; }
    public int ItemContainerId { get; set; }
}

public class FilterValueDto
{
    public string Language { get; set; }
    public string Value { get; set; }
}
