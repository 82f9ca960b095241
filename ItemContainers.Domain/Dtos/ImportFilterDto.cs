/*
 * Holds an uploaded file together with a filter sent as JSON text.
 */
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;

namespace ItemContainers.Domain.Dtos;

public class ImportFilterDto
{
    /// <summary>
    /// Overwrites Filter on every call and returns it. Null or empty Filters text gives null.
    /// </summary>
    public FilterDto ConverTofilterDto()
    {
        Filter = !string.IsNullOrEmpty(Filters) ? JsonConvert.DeserializeObject<FilterDto>(Filters) : null;
        return Filter;
    }

    public IFormFile File { get; set; }
    public FilterDto Filter { get; set; }
    public string Filters { get; set; }
}

public class ImportItemContainerFilterDto:FilterDto
{
    
}
