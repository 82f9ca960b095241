namespace ItemContainers.API.Models.Response
{
    /// <summary>
    /// Wraps a reply value, e.g. an error message.
    /// </summary>
    public class BaseResponseModelView<T>
    {
        public BaseResponseModelView(T data)
        {
            Data = data;
        }

        public T Data { get; set; }
    }
}
