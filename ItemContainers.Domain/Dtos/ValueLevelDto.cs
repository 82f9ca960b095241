/*
 * One filter value with a description and its parent's id.
 */
namespace ItemContainers.Domain.Dtos;

public class ValueLevelDto
{
    public string Id { get; set; }
    public string Description { get; set; }
    public string ParentId { get; set; }
}
