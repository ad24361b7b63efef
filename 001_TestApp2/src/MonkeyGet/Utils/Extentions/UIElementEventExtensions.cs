/*
 * Turns the routed and plain input events of a WPF UIElement into Rx observable streams, with one
 * extension method per event, so callers can filter, combine and time user input with LINQ
 * operators instead of wiring handlers. Each method passes Observable.FromEventPattern three
 * lambdas: a conversion that fits Rx's EventHandler<TEventArgs> into the event's own delegate
 * type, and add and remove actions that attach and detach that handler on the captured element.
 * Calling a method attaches nothing: the handler goes on when an observer subscribes and comes off
 * when that subscription is disposed. The element's events never end, so the streams do not
 * complete by themselves, and disposing the subscription is how a subscriber detaches.
 */
using System.Reactive;
using System.Reactive.Linq;
using System.Windows.Input;

namespace System.Windows {
    /// <summary>UIElementのイベント拡張メソッド</summary>
    internal static class UIElementEventExtensions {
        /// <summary>
        /// Preview events tunnel from the root down to the element, so this stream sees a press
        /// before any bubbling MouseDown handler; a subscriber that sets e.Handled to true keeps
        /// the paired MouseDown from reaching handlers attached with +=.
        /// </summary>
        public static IObservable<EventPattern<MouseButtonEventArgs>> PreviewMouseDownAsObservable(
            this UIElement source) {
            // MouseButtonEventHandler is its own delegate type, not
            // EventHandler<MouseButtonEventArgs>, so the conversion lambda wraps Rx's handler in a
            // new delegate of the right type; the add and remove lambdas receive that same
            // wrapper, so the delegate removed on dispose is the one that was added.
            return Observable.FromEventPattern<MouseButtonEventHandler, MouseButtonEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.PreviewMouseDown += h,
                h => source.PreviewMouseDown -= h);
        }

        /// <summary>
        /// Attached with +=, which leaves handledEventsToo false: once an element nearer the
        /// pointer, or a Preview subscriber, marks the press handled, this stream gets no value for
        /// it.
        /// </summary>
        public static IObservable<EventPattern<MouseButtonEventArgs>> MouseDownAsObservable(
            this UIElement source) {
            // No null check is made on source; it is only dereferenced inside the add and remove
            // lambdas, so a null element fails when an observer subscribes, not when this method
            // is called.
            return Observable.FromEventPattern<MouseButtonEventHandler, MouseButtonEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.MouseDown += h,
                h => source.MouseDown -= h);
        }

        /// <summary>
        /// Fires for any mouse button; the button that changed is in e.ChangedButton, so a
        /// subscriber that wants one button filters on it or uses the per-button methods below.
        /// </summary>
        public static IObservable<EventPattern<MouseButtonEventArgs>> PreviewMouseUpAsObservable(
            this UIElement source) {
            // OnNext runs inside the WPF handler, on the thread that raised the event, so anything
            // a subscriber writes to e, such as Handled, is seen by the handlers later on the
            // route.
            return Observable.FromEventPattern<MouseButtonEventHandler, MouseButtonEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.PreviewMouseUp += h,
                h => source.PreviewMouseUp -= h);
        }

        /// <summary>
        /// While an element holds mouse capture, MouseUp is raised there even if the pointer is
        /// outside its bounds, then bubbles up through the ancestors.
        /// </summary>
        public static IObservable<EventPattern<MouseButtonEventArgs>> MouseUpAsObservable(
            this UIElement source) {
            // The live subscription keeps a reference from the element's event to the observer
            // chain; disposing it is what releases that reference.
            return Observable.FromEventPattern<MouseButtonEventHandler, MouseButtonEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.MouseUp += h,
                h => source.MouseUp -= h);
        }

        /// <summary>
        /// Raised only for the left button, so e.ChangedButton needs no filter here.
        /// </summary>
        public static IObservable<EventPattern<MouseButtonEventArgs>> PreviewMouseLeftButtonDownAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<MouseButtonEventHandler, MouseButtonEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.PreviewMouseLeftButtonDown += h,
                h => source.PreviewMouseLeftButtonDown -= h);
        }

        /// <summary>
        /// Controls such as Button mark MouseLeftButtonDown handled in their own class handling, so
        /// on those controls this stream can stay silent while the Preview variant above still
        /// fires.
        /// </summary>
        public static IObservable<EventPattern<MouseButtonEventArgs>> MouseLeftButtonDownAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<MouseButtonEventHandler, MouseButtonEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.MouseLeftButtonDown += h,
                h => source.MouseLeftButtonDown -= h);
        }

        /// <summary>
        /// With mouse capture held, this fires even when the button is released outside the
        /// element, which lets a down, move, up sequence end reliably.
        /// </summary>
        public static IObservable<EventPattern<MouseButtonEventArgs>> PreviewMouseLeftButtonUpAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<MouseButtonEventHandler, MouseButtonEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.PreviewMouseLeftButtonUp += h,
                h => source.PreviewMouseLeftButtonUp -= h);
        }

        /// <summary>
        /// Like its down counterpart, a control that handles the click itself can consume this
        /// before it arrives here.
        /// </summary>
        public static IObservable<EventPattern<MouseButtonEventArgs>> MouseLeftButtonUpAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<MouseButtonEventHandler, MouseButtonEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.MouseLeftButtonUp += h,
                h => source.MouseLeftButtonUp -= h);
        }

        /// <summary>
        /// e.ClickCount counts consecutive presses, so on the second press of a quick double
        /// right-click it reads 2 and a subscriber can filter double clicks on it.
        /// </summary>
        public static IObservable<EventPattern<MouseButtonEventArgs>> PreviewMouseRightButtonDownAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<MouseButtonEventHandler, MouseButtonEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.PreviewMouseRightButtonDown += h,
                h => source.PreviewMouseRightButtonDown -= h);
        }

        /// <summary>
        /// Only right-button presses reach this stream; presses of other buttons arrive through
        /// MouseDownAsObservable with a different ChangedButton.
        /// </summary>
        public static IObservable<EventPattern<MouseButtonEventArgs>> MouseRightButtonDownAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<MouseButtonEventHandler, MouseButtonEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.MouseRightButtonDown += h,
                h => source.MouseRightButtonDown -= h);
        }

        /// <summary>
        /// Tunnels ahead of MouseRightButtonUp, so setting Handled here keeps the bubbling
        /// right-button release from reaching handlers attached with +=.
        /// </summary>
        public static IObservable<EventPattern<MouseButtonEventArgs>> PreviewMouseRightButtonUpAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<MouseButtonEventHandler, MouseButtonEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.PreviewMouseRightButtonUp += h,
                h => source.PreviewMouseRightButtonUp -= h);
        }

        /// <summary>
        /// Raised only for the right button; like the other bubbling mouse events it may never
        /// arrive if an inner element handles it first.
        /// </summary>
        public static IObservable<EventPattern<MouseButtonEventArgs>> MouseRightButtonUpAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<MouseButtonEventHandler, MouseButtonEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.MouseRightButtonUp += h,
                h => source.MouseRightButtonUp -= h);
        }

        /// <summary>
        /// Moves come in at a high rate while the pointer is over the element or while it holds
        /// capture; Rx operators such as Sample or Throttle can thin the stream before costly work.
        /// </summary>
        public static IObservable<EventPattern<MouseEventArgs>> PreviewMouseMoveAsObservable(
            this UIElement source) {
            // The arguments hold no coordinates as fields; a subscriber calls e.GetPosition with a
            // reference element to read the position relative to it.
            return Observable.FromEventPattern<MouseEventHandler, MouseEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.PreviewMouseMove += h,
                h => source.PreviewMouseMove -= h);
        }

        /// <summary>
        /// Moves bubble, so this also fires when the pointer moves over any child; sender is then
        /// this element and e.Source the child.
        /// </summary>
        public static IObservable<EventPattern<MouseEventArgs>> MouseMoveAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<MouseEventHandler, MouseEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.MouseMove += h,
                h => source.MouseMove -= h);
        }

        /// <summary>
        /// e.Delta is positive when the wheel turns away from the user and negative toward the
        /// user; a zoom or scroll subscriber reads its sign.
        /// </summary>
        public static IObservable<EventPattern<MouseWheelEventArgs>> PreviewMouseWheelAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<MouseWheelEventHandler, MouseWheelEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.PreviewMouseWheel += h,
                h => source.PreviewMouseWheel -= h);
        }

        /// <summary>
        /// ScrollViewer handles MouseWheel, so for elements inside one this bubbling stream may not
        /// fire while the Preview stream does.
        /// </summary>
        public static IObservable<EventPattern<MouseWheelEventArgs>> MouseWheelAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<MouseWheelEventHandler, MouseWheelEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.MouseWheel += h,
                h => source.MouseWheel -= h);
        }

        /// <summary>
        /// MouseEnter is a direct routed event: it is raised on this element only, does not travel
        /// to ancestors, and fires when the pointer crosses into its bounds.
        /// </summary>
        public static IObservable<EventPattern<MouseEventArgs>> MouseEnterAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<MouseEventHandler, MouseEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.MouseEnter += h,
                h => source.MouseEnter -= h);
        }

        /// <summary>
        /// Paired with MouseEnterAsObservable it can bound a hover period, for example taking
        /// MouseMove values with TakeUntil on this stream.
        /// </summary>
        public static IObservable<EventPattern<MouseEventArgs>> MouseLeaveAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<MouseEventHandler, MouseEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.MouseLeave += h,
                h => source.MouseLeave -= h);
        }

        /// <summary>
        /// Raised once the element takes capture through CaptureMouse or Mouse.Capture; from then
        /// on mouse events are routed to it wherever the pointer is.
        /// </summary>
        public static IObservable<EventPattern<MouseEventArgs>> GotMouseCaptureAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<MouseEventHandler, MouseEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.GotMouseCapture += h,
                h => source.GotMouseCapture -= h);
        }

        /// <summary>
        /// Capture can end without a button release, for example when another element captures the
        /// mouse, so gesture code that only waits for MouseUp can use this stream as a second exit.
        /// </summary>
        public static IObservable<EventPattern<MouseEventArgs>> LostMouseCaptureAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<MouseEventHandler, MouseEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.LostMouseCapture += h,
                h => source.LostMouseCapture -= h);
        }

        /// <summary>
        /// A subscriber sets e.Cursor and e.Handled inside OnNext, because WPF reads them as soon
        /// as the handlers return; a scheduler hop such as ObserveOn would come too late.
        /// </summary>
        public static IObservable<EventPattern<QueryCursorEventArgs>> QueryCursorAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<QueryCursorEventHandler, QueryCursorEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.QueryCursor += h,
                h => source.QueryCursor -= h);
        }

        /// <summary>
        /// StylusDownEventArgs adds TapCount to the base stylus arguments, which is why the down
        /// events use a different delegate type from the up and move events.
        /// </summary>
        public static IObservable<EventPattern<StylusDownEventArgs>> PreviewStylusDownAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<StylusDownEventHandler, StylusDownEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.PreviewStylusDown += h,
                h => source.PreviewStylusDown -= h);
        }

        public static IObservable<EventPattern<StylusDownEventArgs>> StylusDownAsObservable(
            this UIElement source) {
            // Bubbles, so a pen touching any child of the element also produces a value here.
            return Observable.FromEventPattern<StylusDownEventHandler, StylusDownEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.StylusDown += h,
                h => source.StylusDown -= h);
        }

        /// <summary>
        /// The up event carries no extra data, so it uses the plain StylusEventArgs and
        /// StylusEventHandler.
        /// </summary>
        public static IObservable<EventPattern<StylusEventArgs>> PreviewStylusUpAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<StylusEventHandler, StylusEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.PreviewStylusUp += h,
                h => source.PreviewStylusUp -= h);
        }

        public static IObservable<EventPattern<StylusEventArgs>> StylusUpAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<StylusEventHandler, StylusEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.StylusUp += h,
                h => source.StylusUp -= h);
        }

        /// <summary>
        /// Stylus moves arrive only while the tip is on the surface; hover movement comes through
        /// the InAirMove streams below.
        /// </summary>
        public static IObservable<EventPattern<StylusEventArgs>> PreviewStylusMoveAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<StylusEventHandler, StylusEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.PreviewStylusMove += h,
                h => source.PreviewStylusMove -= h);
        }

        public static IObservable<EventPattern<StylusEventArgs>> StylusMoveAsObservable(
            this UIElement source) {
            // Pen movement left unhandled can also be promoted to mouse events, so a subscriber to
            // both this and MouseMove may see one movement twice.
            return Observable.FromEventPattern<StylusEventHandler, StylusEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.StylusMove += h,
                h => source.StylusMove -= h);
        }

        /// <summary>
        /// InAirMove covers the pen moving while it hovers within detection range without touching
        /// the surface.
        /// </summary>
        public static IObservable<EventPattern<StylusEventArgs>> PreviewStylusInAirMoveAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<StylusEventHandler, StylusEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.PreviewStylusInAirMove += h,
                h => source.PreviewStylusInAirMove -= h);
        }

        public static IObservable<EventPattern<StylusEventArgs>> StylusInAirMoveAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<StylusEventHandler, StylusEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.StylusInAirMove += h,
                h => source.StylusInAirMove -= h);
        }

        /// <summary>
        /// StylusEnter and StylusLeave are direct, like MouseEnter and MouseLeave, and are raised
        /// on this element only.
        /// </summary>
        public static IObservable<EventPattern<StylusEventArgs>> StylusEnterAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<StylusEventHandler, StylusEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.StylusEnter += h,
                h => source.StylusEnter -= h);
        }

        public static IObservable<EventPattern<StylusEventArgs>> StylusLeaveAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<StylusEventHandler, StylusEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.StylusLeave += h,
                h => source.StylusLeave -= h);
        }

        /// <summary>
        /// InRange marks the pen coming within detection distance of the digitizer, before any
        /// contact; OutOfRange below marks it leaving.
        /// </summary>
        public static IObservable<EventPattern<StylusEventArgs>> PreviewStylusInRangeAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<StylusEventHandler, StylusEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.PreviewStylusInRange += h,
                h => source.PreviewStylusInRange -= h);
        }

        public static IObservable<EventPattern<StylusEventArgs>> StylusInRangeAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<StylusEventHandler, StylusEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.StylusInRange += h,
                h => source.StylusInRange -= h);
        }

        public static IObservable<EventPattern<StylusEventArgs>> PreviewStylusOutOfRangeAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<StylusEventHandler, StylusEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.PreviewStylusOutOfRange += h,
                h => source.PreviewStylusOutOfRange -= h);
        }

        public static IObservable<EventPattern<StylusEventArgs>> StylusOutOfRangeAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<StylusEventHandler, StylusEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.StylusOutOfRange += h,
                h => source.StylusOutOfRange -= h);
        }

        /// <summary>
        /// e.SystemGesture holds the recognized gesture, such as Tap or Drag, so subscribers filter
        /// on that value.
        /// </summary>
        public static IObservable<EventPattern<StylusSystemGestureEventArgs>> PreviewStylusSystemGestureAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<StylusSystemGestureEventHandler, StylusSystemGestureEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.PreviewStylusSystemGesture += h,
                h => source.PreviewStylusSystemGesture -= h);
        }

        public static IObservable<EventPattern<StylusSystemGestureEventArgs>> StylusSystemGestureAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<StylusSystemGestureEventHandler, StylusSystemGestureEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.StylusSystemGesture += h,
                h => source.StylusSystemGesture -= h);
        }

        /// <summary>
        /// Stylus capture works like mouse capture: once taken, stylus events are routed to this
        /// element until LostStylusCapture fires.
        /// </summary>
        public static IObservable<EventPattern<StylusEventArgs>> GotStylusCaptureAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<StylusEventHandler, StylusEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.GotStylusCapture += h,
                h => source.GotStylusCapture -= h);
        }

        public static IObservable<EventPattern<StylusEventArgs>> LostStylusCaptureAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<StylusEventHandler, StylusEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.LostStylusCapture += h,
                h => source.LostStylusCapture -= h);
        }

        /// <summary>
        /// e.StylusButton identifies which barrel button changed state on the pen.
        /// </summary>
        public static IObservable<EventPattern<StylusButtonEventArgs>> StylusButtonDownAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<StylusButtonEventHandler, StylusButtonEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.StylusButtonDown += h,
                h => source.StylusButtonDown -= h);
        }

        public static IObservable<EventPattern<StylusButtonEventArgs>> StylusButtonUpAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<StylusButtonEventHandler, StylusButtonEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.StylusButtonUp += h,
                h => source.StylusButtonUp -= h);
        }

        public static IObservable<EventPattern<StylusButtonEventArgs>> PreviewStylusButtonDownAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<StylusButtonEventHandler, StylusButtonEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.PreviewStylusButtonDown += h,
                h => source.PreviewStylusButtonDown -= h);
        }

        public static IObservable<EventPattern<StylusButtonEventArgs>> PreviewStylusButtonUpAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<StylusButtonEventHandler, StylusButtonEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.PreviewStylusButtonUp += h,
                h => source.PreviewStylusButtonUp -= h);
        }

        /// <summary>
        /// Key events go to the element with keyboard focus and tunnel from the root to it, so this
        /// stream also sees keys pressed while a descendant has focus.
        /// </summary>
        public static IObservable<EventPattern<KeyEventArgs>> PreviewKeyDownAsObservable(
            this UIElement source) {
            // Holding a key raises repeated downs with e.IsRepeat set to true; filtering on
            // !p.EventArgs.IsRepeat keeps only the first press.
            return Observable.FromEventPattern<KeyEventHandler, KeyEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.PreviewKeyDown += h,
                h => source.PreviewKeyDown -= h);
        }

        /// <summary>
        /// With Alt involved WPF reports e.Key as Key.System and the real key in e.SystemKey, so
        /// subscribers watching Alt combinations read SystemKey.
        /// </summary>
        public static IObservable<EventPattern<KeyEventArgs>> KeyDownAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<KeyEventHandler, KeyEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.KeyDown += h,
                h => source.KeyDown -= h);
        }

        public static IObservable<EventPattern<KeyEventArgs>> PreviewKeyUpAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<KeyEventHandler, KeyEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.PreviewKeyUp += h,
                h => source.PreviewKeyUp -= h);
        }

        /// <summary>
        /// A KeyUp can arrive here without a matching KeyDown, for instance when focus moved onto
        /// the element while the key was held, so pairing logic should not assume the two balance.
        /// </summary>
        public static IObservable<EventPattern<KeyEventArgs>> KeyUpAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<KeyEventHandler, KeyEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.KeyUp += h,
                h => source.KeyUp -= h);
        }

        /// <summary>
        /// e.OldFocus and e.NewFocus name the elements involved; handling the Preview focus events
        /// cancels the focus change.
        /// </summary>
        public static IObservable<EventPattern<KeyboardFocusChangedEventArgs>> PreviewGotKeyboardFocusAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<KeyboardFocusChangedEventHandler, KeyboardFocusChangedEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.PreviewGotKeyboardFocus += h,
                h => source.PreviewGotKeyboardFocus -= h);
        }

        /// <summary>
        /// Got and LostKeyboardFocus bubble, so they also fire when a descendant gains or loses
        /// keyboard focus; comparing e.NewFocus or e.OldFocus with the element tells the cases
        /// apart.
        /// </summary>
        public static IObservable<EventPattern<KeyboardFocusChangedEventArgs>> GotKeyboardFocusAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<KeyboardFocusChangedEventHandler, KeyboardFocusChangedEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.GotKeyboardFocus += h,
                h => source.GotKeyboardFocus -= h);
        }

        public static IObservable<EventPattern<KeyboardFocusChangedEventArgs>> PreviewLostKeyboardFocusAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<KeyboardFocusChangedEventHandler, KeyboardFocusChangedEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.PreviewLostKeyboardFocus += h,
                h => source.PreviewLostKeyboardFocus -= h);
        }

        public static IObservable<EventPattern<KeyboardFocusChangedEventArgs>> LostKeyboardFocusAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<KeyboardFocusChangedEventHandler, KeyboardFocusChangedEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.LostKeyboardFocus += h,
                h => source.LostKeyboardFocus -= h);
        }

        /// <summary>
        /// e.Text holds composed text after key translation and any input method, which KeyDown
        /// does not give.
        /// </summary>
        public static IObservable<EventPattern<TextCompositionEventArgs>> PreviewTextInputAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<TextCompositionEventHandler, TextCompositionEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.PreviewTextInput += h,
                h => source.PreviewTextInput -= h);
        }

        /// <summary>
        /// TextBox and similar editors handle TextInput, so on them this bubbling stream may stay
        /// silent while the Preview stream still fires.
        /// </summary>
        public static IObservable<EventPattern<TextCompositionEventArgs>> TextInputAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<TextCompositionEventHandler, TextCompositionEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.TextInput += h,
                h => source.TextInput -= h);
        }

        /// <summary>
        /// During a drag started from this element, QueryContinueDrag asks whether to go on; a
        /// subscriber sets e.Action to Cancel or Drop inside OnNext, since WPF reads it right after
        /// the handlers return.
        /// </summary>
        public static IObservable<EventPattern<QueryContinueDragEventArgs>> PreviewQueryContinueDragAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<QueryContinueDragEventHandler, QueryContinueDragEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.PreviewQueryContinueDrag += h,
                h => source.PreviewQueryContinueDrag -= h);
        }

        public static IObservable<EventPattern<QueryContinueDragEventArgs>> QueryContinueDragAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<QueryContinueDragEventHandler, QueryContinueDragEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.QueryContinueDrag += h,
                h => source.QueryContinueDrag -= h);
        }

        /// <summary>
        /// GiveFeedback goes to the drag source so it can show its own cursor by setting
        /// e.UseDefaultCursors to false and Handled to true within OnNext.
        /// </summary>
        public static IObservable<EventPattern<GiveFeedbackEventArgs>> PreviewGiveFeedbackAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<GiveFeedbackEventHandler, GiveFeedbackEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.PreviewGiveFeedback += h,
                h => source.PreviewGiveFeedback -= h);
        }

        public static IObservable<EventPattern<GiveFeedbackEventArgs>> GiveFeedbackAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<GiveFeedbackEventHandler, GiveFeedbackEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.GiveFeedback += h,
                h => source.GiveFeedback -= h);
        }

        /// <summary>
        /// Drag target events reach an element only when its AllowDrop is true; otherwise every
        /// stream from here to DropAsObservable stays silent.
        /// </summary>
        public static IObservable<EventPattern<DragEventArgs>> PreviewDragEnterAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<DragEventHandler, DragEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.PreviewDragEnter += h,
                h => source.PreviewDragEnter -= h);
        }

        /// <summary>
        /// e.Data holds the dragged data; a subscriber inspects it and writes e.Effects
        /// synchronously so the source can show the matching cursor.
        /// </summary>
        public static IObservable<EventPattern<DragEventArgs>> DragEnterAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<DragEventHandler, DragEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.DragEnter += h,
                h => source.DragEnter -= h);
        }

        public static IObservable<EventPattern<DragEventArgs>> PreviewDragOverAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<DragEventHandler, DragEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.PreviewDragOver += h,
                h => source.PreviewDragOver -= h);
        }

        /// <summary>
        /// DragOver repeats while the pointer moves over the target, so work done per value here
        /// runs many times during one drag.
        /// </summary>
        public static IObservable<EventPattern<DragEventArgs>> DragOverAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<DragEventHandler, DragEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.DragOver += h,
                h => source.DragOver -= h);
        }

        public static IObservable<EventPattern<DragEventArgs>> PreviewDragLeaveAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<DragEventHandler, DragEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.PreviewDragLeave += h,
                h => source.PreviewDragLeave -= h);
        }

        public static IObservable<EventPattern<DragEventArgs>> DragLeaveAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<DragEventHandler, DragEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.DragLeave += h,
                h => source.DragLeave -= h);
        }

        /// <summary>
        /// Tunnels ahead of Drop; handling it here keeps the bubbling Drop from reaching handlers
        /// attached with +=.
        /// </summary>
        public static IObservable<EventPattern<DragEventArgs>> PreviewDropAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<DragEventHandler, DragEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.PreviewDrop += h,
                h => source.PreviewDrop -= h);
        }

        /// <summary>
        /// Drop fires when the user releases over the element; the e.Effects set here becomes the
        /// return value of the DoDragDrop call that started the drag.
        /// </summary>
        public static IObservable<EventPattern<DragEventArgs>> DropAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<DragEventHandler, DragEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.Drop += h,
                h => source.Drop -= h);
        }

        /// <summary>
        /// Touch events are declared as EventHandler&lt;TouchEventArgs&gt;, the same type Rx uses,
        /// so the conversion is the identity h =&gt; h and the same delegate is added and removed.
        /// </summary>
        public static IObservable<EventPattern<TouchEventArgs>> PreviewTouchDownAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<EventHandler<TouchEventArgs>, TouchEventArgs>(
                h => h,
                h => source.PreviewTouchDown += h,
                h => source.PreviewTouchDown -= h);
        }

        /// <summary>
        /// Touch left unhandled is promoted to mouse events, so subscribing to both touch and mouse
        /// streams can yield two values for one contact; marking the touch handled stops the
        /// promotion.
        /// </summary>
        public static IObservable<EventPattern<TouchEventArgs>> TouchDownAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<EventHandler<TouchEventArgs>, TouchEventArgs>(
                h => h,
                h => source.TouchDown += h,
                h => source.TouchDown -= h);
        }

        /// <summary>
        /// e.GetTouchPoint with a reference element gives the position, and e.TouchDevice.Id tells
        /// contacts apart when several fingers move at once.
        /// </summary>
        public static IObservable<EventPattern<TouchEventArgs>> PreviewTouchMoveAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<EventHandler<TouchEventArgs>, TouchEventArgs>(
                h => h,
                h => source.PreviewTouchMove += h,
                h => source.PreviewTouchMove -= h);
        }

        public static IObservable<EventPattern<TouchEventArgs>> TouchMoveAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<EventHandler<TouchEventArgs>, TouchEventArgs>(
                h => h,
                h => source.TouchMove += h,
                h => source.TouchMove -= h);
        }

        public static IObservable<EventPattern<TouchEventArgs>> PreviewTouchUpAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<EventHandler<TouchEventArgs>, TouchEventArgs>(
                h => h,
                h => source.PreviewTouchUp += h,
                h => source.PreviewTouchUp -= h);
        }

        /// <summary>
        /// Each finger ends with its own TouchUp, which matches its TouchDown through
        /// e.TouchDevice.Id.
        /// </summary>
        public static IObservable<EventPattern<TouchEventArgs>> TouchUpAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<EventHandler<TouchEventArgs>, TouchEventArgs>(
                h => h,
                h => source.TouchUp += h,
                h => source.TouchUp -= h);
        }

        /// <summary>
        /// A touch handler can take capture through CaptureTouch or e.TouchDevice.Capture, so later
        /// events for that device come here even off the element; these two streams report when
        /// that capture starts and ends.
        /// </summary>
        public static IObservable<EventPattern<TouchEventArgs>> GotTouchCaptureAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<EventHandler<TouchEventArgs>, TouchEventArgs>(
                h => h,
                h => source.GotTouchCapture += h,
                h => source.GotTouchCapture -= h);
        }

        public static IObservable<EventPattern<TouchEventArgs>> LostTouchCaptureAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<EventHandler<TouchEventArgs>, TouchEventArgs>(
                h => h,
                h => source.LostTouchCapture += h,
                h => source.LostTouchCapture -= h);
        }

        /// <summary>
        /// Like MouseEnter, these are raised on this element only as a contact crosses its bounds.
        /// </summary>
        public static IObservable<EventPattern<TouchEventArgs>> TouchEnterAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<EventHandler<TouchEventArgs>, TouchEventArgs>(
                h => h,
                h => source.TouchEnter += h,
                h => source.TouchEnter -= h);
        }

        public static IObservable<EventPattern<TouchEventArgs>> TouchLeaveAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<EventHandler<TouchEventArgs>, TouchEventArgs>(
                h => h,
                h => source.TouchLeave += h,
                h => source.TouchLeave -= h);
        }

        /// <summary>
        /// LayoutUpdated is a plain event, not routed; WPF raises it after each layout pass to
        /// every listener, so it fires even when this element's own layout did not change.
        /// </summary>
        public static IObservable<EventPattern<EventArgs>> LayoutUpdatedAsObservable(
            this UIElement source) {
            // Non-generic EventHandler is a different type from EventHandler<EventArgs>, so the
            // wrapper lambda is still needed here.
            return Observable.FromEventPattern<EventHandler, EventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.LayoutUpdated += h,
                h => source.LayoutUpdated -= h);
        }

        /// <summary>
        /// GotFocus and LostFocus follow logical focus, which can differ from keyboard focus, for
        /// instance when focus moves into a menu in another focus scope.
        /// </summary>
        public static IObservable<EventPattern<RoutedEventArgs>> GotFocusAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<RoutedEventHandler, RoutedEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.GotFocus += h,
                h => source.GotFocus -= h);
        }

        public static IObservable<EventPattern<RoutedEventArgs>> LostFocusAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<RoutedEventHandler, RoutedEventArgs>(
                h => (sender, e) => h(sender, e),
                h => source.LostFocus += h,
                h => source.LostFocus -= h);
        }

        /// <summary>
        /// Manipulation events are raised only when IsManipulationEnabled is true on the element;
        /// without it these streams stay silent while the touch streams still fire.
        /// </summary>
        public static IObservable<EventPattern<ManipulationStartingEventArgs>> ManipulationStartingAsObservable(
            this UIElement source) {
            // A subscriber sets e.ManipulationContainer and e.Mode here before the manipulation
            // begins; this takes effect because OnNext runs inside the handler.
            return Observable.FromEventPattern<EventHandler<ManipulationStartingEventArgs>, ManipulationStartingEventArgs>(
                h => h,
                h => source.ManipulationStarting += h,
                h => source.ManipulationStarting -= h);
        }

        /// <summary>
        /// Raised once the manipulation has begun; e.ManipulationOrigin gives the point it started
        /// from.
        /// </summary>
        public static IObservable<EventPattern<ManipulationStartedEventArgs>> ManipulationStartedAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<EventHandler<ManipulationStartedEventArgs>, ManipulationStartedEventArgs>(
                h => h,
                h => source.ManipulationStarted += h,
                h => source.ManipulationStarted -= h);
        }

        /// <summary>
        /// e.DeltaManipulation is the change since the previous event and e.CumulativeManipulation
        /// the change since start; translations of 10 and then 5 pixels give a cumulative 15.
        /// </summary>
        public static IObservable<EventPattern<ManipulationDeltaEventArgs>> ManipulationDeltaAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<EventHandler<ManipulationDeltaEventArgs>, ManipulationDeltaEventArgs>(
                h => h,
                h => source.ManipulationDelta += h,
                h => source.ManipulationDelta -= h);
        }

        /// <summary>
        /// Deceleration for the inertia phase is set here, for example through
        /// e.TranslationBehavior.DesiredDeceleration, inside OnNext.
        /// </summary>
        public static IObservable<EventPattern<ManipulationInertiaStartingEventArgs>> ManipulationInertiaStartingAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<EventHandler<ManipulationInertiaStartingEventArgs>, ManipulationInertiaStartingEventArgs>(
                h => h,
                h => source.ManipulationInertiaStarting += h,
                h => source.ManipulationInertiaStarting -= h);
        }

        /// <summary>
        /// Raised when a manipulation pushes past a boundary; e.BoundaryFeedback holds the
        /// overshoot.
        /// </summary>
        public static IObservable<EventPattern<ManipulationBoundaryFeedbackEventArgs>> ManipulationBoundaryFeedbackAsObservable(
            this UIElement source) {
            return Observable.FromEventPattern<EventHandler<ManipulationBoundaryFeedbackEventArgs>, ManipulationBoundaryFeedbackEventArgs>(
                h => h,
                h => source.ManipulationBoundaryFeedback += h,
                h => source.ManipulationBoundaryFeedback -= h);
        }

        /// <summary>
        /// Completed ends the sequence, after inertia if there is any, so TakeUntil on this stream
        /// bounds one full manipulation that began with ManipulationStarting.
        /// </summary>
        public static IObservable<EventPattern<ManipulationCompletedEventArgs>> ManipulationCompletedAsObservable(this UIElement source) {
            return Observable.FromEventPattern<EventHandler<ManipulationCompletedEventArgs>, ManipulationCompletedEventArgs>(h => h,
                h => source.ManipulationCompleted += h,
                h => source.ManipulationCompleted -= h);
        }
    }
}
