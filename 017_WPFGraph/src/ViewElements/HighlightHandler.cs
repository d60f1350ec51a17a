/*
 * Declares the handler signatures for highlight-triggered and highlight-info-changed events.
 */
namespace WPFGraph.ViewElements
{
    public delegate void HighlightTriggerEventHandler(object sender, HighlightTriggeredEventArgs args);
    public delegate void HighlightInfoChangedEventHandler(object sender, HighlightInfoChangedEventArgs args);
}
