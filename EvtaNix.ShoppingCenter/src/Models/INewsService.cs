/*
 * Data service that also exposes the news it holds as a list.
 */
using System.Collections.Generic;

namespace EvtaNix.ShoppingCenter.Models
{
    public interface INewsService : IDataService
    {
        IList<News> NewsList { get; }
    }
}
