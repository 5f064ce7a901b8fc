/*
 * Rating contract: rated flag, rate event, prompt check, and Rate with a callback.
 */
using System;
public interface IRateManager
{
    bool AlreadyRate { get; set; }
    event Action<bool> onRateEvent;
    void Initial();
    bool NeedToShowRate();
    void Rate(Action<bool> callBack);
}
