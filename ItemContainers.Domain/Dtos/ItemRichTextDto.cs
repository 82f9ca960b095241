/*
 * A text item holding a string map. It refers to no nodes.
 */
namespace ItemContainers.Domain.Dtos;

public class ItemRichTextDto : ItemDto
{
    public int Id { get; set; }
    public Dictionary<string, string> Data { get; set; }

    public override List<int> GetNodes()
        => new();
}
