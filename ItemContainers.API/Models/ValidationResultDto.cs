namespace ItemContainers.API.Models
{
    /// <summary>
    /// A validation reply: the flag and what it concerns.
    /// </summary>
    public class ValidationResultDto<T1, T2>
    {
        public ValidationResultDto(T1 valid, T2 data)
        {
            Valid = valid;
            Data = data;
        }

        public T1 Valid { get; set; }
        public T2 Data { get; set; }
    }
}
