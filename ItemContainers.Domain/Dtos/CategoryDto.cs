/*
 * Carries a category id and a label as a string-to-string map.
 */
using ItemContainers.Domain.Entities.Categorization;

namespace ItemContainers.Domain.Dtos;

public class CategoryDto
{
    public int Id { get; set; }

    public Dictionary<string, string> Label { get; set; }
}
