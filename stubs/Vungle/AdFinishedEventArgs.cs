/*
 * Stand-in for the Vungle plug-in's AdFinishedEventArgs: whether the ad was watched to the end.
 */
public class AdFinishedEventArgs
{
    public bool IsCompletedView { get; set; }
}
