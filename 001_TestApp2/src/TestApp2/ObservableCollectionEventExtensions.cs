/*
 * Exposes an ObservableCollection's CollectionChanged event as an Rx observable. The handler is
 * attached on subscription and removed on disposal, and the sequence never completes by itself.
 */
using System;
using System.Collections.Specialized;
using System.Reactive;
using System.Reactive.Linq;

namespace System.Collections.ObjectModel
{
    static class ObservableCollectionEventExtensions
    {
        public static IObservable<EventPattern<NotifyCollectionChangedEventArgs>> CollectionChangedAsObservable<T1>(this global::System.Collections.ObjectModel.ObservableCollection<T1> source)
        {
            return Observable.FromEventPattern<NotifyCollectionChangedEventHandler, NotifyCollectionChangedEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.CollectionChanged += h,
                h => source.CollectionChanged -= h);
        }
    }
}
