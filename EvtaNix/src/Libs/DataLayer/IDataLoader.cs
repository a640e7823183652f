/*
 * Contract for objects that load their data asynchronously.
 */
using System.Threading.Tasks;

namespace EvtaNix.Libs.DataLayer
{
	public interface IDataLoader
	{
		Task LoadData();
	}
}
