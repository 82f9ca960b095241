/*
 * Contract for a job that generates the dataflow variables.
 */
namespace DataBrowser.Interfaces.Workers
{
    using System.Threading.Tasks;

    public interface IDataflowVariablesGenerator
    {
        Task GenerateDataflowVariablesAsync();
    }
}
