/*
 * Abstract base whose subclasses produce a model of type T asynchronously.
 */
using System.Threading.Tasks;

namespace EvtaNix.Libs.DataLayer
{
    public abstract class DataSource
    {
        public abstract Task<T> GetData<T>()
            where T : IDataModel, new();
    }
}
