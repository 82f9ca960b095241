/*
 * One language's value for a filter level, held as raw bytes.
 */
namespace ItemContainers.Domain.Entities.Filters
{
    public class FiltersValues
    {
        public int Id { get; set; }
        public string Language { get; set; }
        public byte[] Value { get; set; }

        public int FilterLevelsId { get; set; }
    }
}
