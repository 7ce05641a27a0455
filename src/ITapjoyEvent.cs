/*
 * Declares the Tapjoy view types, the display ad sizes, and the callback interface that a
 * TapjoyEvent reports to. The callbacks cover send success or failure, content readiness, content
 * appearing and disappearing, and requested actions.
 */
using UnityEngine;
using System.ComponentModel;

public enum TapjoyViewType
{
    OFFERWALL,
    FULL_SCREEN_AD,
    VIDEO_AD
}

public enum TapjoyDisplayAdSize
{
    /// <summary>
    /// Each size carries its pixel dimensions as DescriptionAttribute text; for example,
    /// SIZE_640X100 has "640x100".
    /// </summary>
    [Description("320x50")]
    SIZE_320X50,
    
    [Description("640x100")]
    SIZE_640X100,
    
    [Description("768x90")]
    SIZE_768X90
}

public interface ITapjoyEvent  {

    void SendEventSucceeded(TapjoyEvent tapjoyEvent, bool contentIsAvailable);
    void SendEventFailed(TapjoyEvent tapjoyEvent, string error);
    void ContentIsReady(TapjoyEvent tapjoyEvent, int status);
    void ContentDidAppear(TapjoyEvent tapjoyEvent);
    void ContentDidDisappear(TapjoyEvent tapjoyEvent);
    void DidRequestAction(TapjoyEvent tapjoyEvent, TapjoyEventRequest tapjoyEventRequest);

}
