/*
 * Contract returning a model wrapped in a DataResponse with status details.
 */
using System.Threading.Tasks;

namespace EvtaNix.Libs.DataLayer
{
    public interface IDataSource
    {
        Task<DataResponse<T>> GetData<T>()
            where T : IDataModel, new();
    }
}
