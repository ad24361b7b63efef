/*
 * Turns the routed and plain events of a WPF FrameworkElement into Rx observables, so callers can
 * combine them with query operators instead of attaching handlers by hand. Each method builds its
 * sequence with Observable.FromEventPattern from three lambdas: a conversion, an add action and a
 * remove action. Nothing is attached when the method is called. The handler is added to the
 * element when the sequence is subscribed and removed when that subscription is disposed.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media.Animation;

namespace System.Windows
{
    /// <summary>
    /// The class is declared in the System.Windows namespace, so these extensions are in scope
    /// wherever that namespace is imported. With no access modifier, the class is internal to this
    /// assembly.
    /// </summary>
    static class FrameworkElementEventExtensions
    {
        /// <summary>
        /// WPF raises TargetUpdated only for bindings that have NotifyOnTargetUpdated set, so this
        /// sequence stays silent for other bindings.
        /// </summary>
        public static IObservable<EventPattern<System.Windows.Data.DataTransferEventArgs>> TargetUpdatedAsObservable(this FrameworkElement source)
        {
            // The conversion lambda is needed because the event's delegate type differs from the
            // EventHandler<T> that Rx supplies. It forwards sender and arguments unchanged into
            // each EventPattern.
            return Observable.FromEventPattern<EventHandler<System.Windows.Data.DataTransferEventArgs>, System.Windows.Data.DataTransferEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.TargetUpdated += h,
                h => source.TargetUpdated -= h);
        }
    
        /// <summary>
        /// As with target updates, WPF raises SourceUpdated only for bindings with
        /// NotifyOnSourceUpdated set.
        /// </summary>
        public static IObservable<EventPattern<System.Windows.Data.DataTransferEventArgs>> SourceUpdatedAsObservable(this FrameworkElement source)
        {
            return Observable.FromEventPattern<EventHandler<System.Windows.Data.DataTransferEventArgs>, System.Windows.Data.DataTransferEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.SourceUpdated += h,
                h => source.SourceUpdated -= h);
        }
    
        /// <summary>
        /// A null source is not rejected here; the failure appears only at subscription, when the
        /// add lambda dereferences it.
        /// </summary>
        public static IObservable<EventPattern<RequestBringIntoViewEventArgs>> RequestBringIntoViewAsObservable(this FrameworkElement source)
        {
            return Observable.FromEventPattern<RequestBringIntoViewEventHandler, RequestBringIntoViewEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.RequestBringIntoView += h,
                h => source.RequestBringIntoView -= h);
        }
    
        public static IObservable<EventPattern<SizeChangedEventArgs>> SizeChangedAsObservable(this FrameworkElement source)
        {
            return Observable.FromEventPattern<SizeChangedEventHandler, SizeChangedEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.SizeChanged += h,
                h => source.SizeChanged -= h);
        }
    
        /// <summary>
        /// Past events are not replayed, so subscribing after the element has already initialized
        /// yields no items.
        /// </summary>
        public static IObservable<EventPattern<EventArgs>> InitializedAsObservable(this FrameworkElement source)
        {
            return Observable.FromEventPattern<EventHandler, EventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.Initialized += h,
                h => source.Initialized -= h);
        }
    
        /// <summary>
        /// The sequence never completes on its own, and an Unloaded event does not end it, so
        /// dispose the subscription to detach the handler.
        /// </summary>
        public static IObservable<EventPattern<RoutedEventArgs>> LoadedAsObservable(this FrameworkElement source)
        {
            return Observable.FromEventPattern<RoutedEventHandler, RoutedEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.Loaded += h,
                h => source.Loaded -= h);
        }
    
        public static IObservable<EventPattern<RoutedEventArgs>> UnloadedAsObservable(this FrameworkElement source)
        {
            return Observable.FromEventPattern<RoutedEventHandler, RoutedEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.Unloaded += h,
                h => source.Unloaded -= h);
        }
    
        public static IObservable<EventPattern<System.Windows.Controls.ToolTipEventArgs>> ToolTipOpeningAsObservable(this FrameworkElement source)
        {
            return Observable.FromEventPattern<ToolTipEventHandler, System.Windows.Controls.ToolTipEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.ToolTipOpening += h,
                h => source.ToolTipOpening -= h);
        }
    
        public static IObservable<EventPattern<System.Windows.Controls.ToolTipEventArgs>> ToolTipClosingAsObservable(this FrameworkElement source)
        {
            return Observable.FromEventPattern<ToolTipEventHandler, System.Windows.Controls.ToolTipEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.ToolTipClosing += h,
                h => source.ToolTipClosing -= h);
        }
    
        public static IObservable<EventPattern<System.Windows.Controls.ContextMenuEventArgs>> ContextMenuOpeningAsObservable(this FrameworkElement source)
        {
            return Observable.FromEventPattern<ContextMenuEventHandler, System.Windows.Controls.ContextMenuEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.ContextMenuOpening += h,
                h => source.ContextMenuOpening -= h);
        }
    
        public static IObservable<EventPattern<System.Windows.Controls.ContextMenuEventArgs>> ContextMenuClosingAsObservable(this FrameworkElement source)
        {
            return Observable.FromEventPattern<ContextMenuEventHandler, System.Windows.Controls.ContextMenuEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.ContextMenuClosing += h,
                h => source.ContextMenuClosing -= h);
        }
    }
}
