/*
 * Holds the page view a view model is built for, set once in the constructor, and a two-value
 * start/stop state enum.
 */
using EvtaNix.Libs.Models;

using EvtaNix.ShoppingCenter.Abstract;
using EvtaNix.ShoppingCenter.Models;

namespace EvtaNix.ShoppingCenter.ViewModels
{
    public class BaseViewModel
    {
        public IPageView PageView { get; private set; }
        public BaseViewModel(IPageView pageView)
        {
            this.PageView = pageView;
        }

        public enum StateEnum
        {
            State_Start = 0,
            State_Stop = 1
        }
    }
}
