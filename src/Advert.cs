/*
 * Base for ad providers: subclasses implement Init, IsReady and Show, then call the protected Fire
 * methods to notify listeners of start, completion and caching.
 */
using System;

public abstract class Advert
{
    public VideoAdData adData;
    public int curCount;
    private bool isCached;
    protected bool initStarted;
    public event Action onAdStartedEvent;
    public event Action<Advert> onAdCompleteEvent;
    public event Action<Advert> onCachedAdEvent;

    public abstract void Init();
    public abstract bool IsReady();
    public abstract void Show();

    public bool IsCached()
    {
        return this.isCached;
    }

    protected void FireStartedEvent()
    {
        if (this.onAdStartedEvent != null)
            this.onAdStartedEvent();
    }

    protected void FireCompleteEvent()
    {
        // Passes this so one handler can serve several adverts.
        if (this.onAdCompleteEvent != null)
            this.onAdCompleteEvent(this);
    }

    protected void FireCachedEvent(bool cached)
    {
        // Set before the subscriber check, so IsCached reflects it even with no listeners.
        this.isCached = cached;
        if (this.onCachedAdEvent == null)
            return;
        this.onCachedAdEvent(this);
    }
}
