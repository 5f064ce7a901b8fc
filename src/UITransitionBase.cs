/*
 * Base for animated screen transitions driven by an Animator. Awake runs OnAwake, which caches the
 * Animator and deactivates the object, then clears isTransition. ShowTransition stores three
 * callbacks, reactivates the object and fires the "Transition" trigger. OnTransitionHalf,
 * OnTransitionPreEnd and OnTransitionEnd each run their stored callback in whatever order they are
 * called; the end step also clears isTransition and hides the object.
 */
using UnityEngine;

public abstract class UITransitionBase : MonoBehaviour
{
    public bool                 isTransition;
    public UITransitionType     transitionType;

    public Animator animator;

    private System.Action onTransitionHalf;
    private System.Action onTransitionPreEnd;
    private System.Action onTransitionEnd;
    
    private void Awake()
    {
        OnAwake();
        Initial();
    }

    private void Start()
    {
        OnStart();
    }
    
    void Initial()
    {
        isTransition = false;
    }
    
    /// <summary>
    /// 初始化
    /// </summary>
    public virtual void OnAwake()
    {
        // Overrides that skip base.OnAwake leave animator unset and the object active.
        animator = GetComponent<Animator>();
        gameObject.SetActive(false);
    }
    
    public virtual void OnStart()
    {
        
    }

    /// <summary>
    /// 播放转场
    /// </summary>
    public virtual void ShowTransition(System.Action halfCallback,System.Action preEndCallback,System.Action endCallback)
    {
        // Each call replaces the previous callbacks, so starting a new transition before the last
        // one ends drops the old callbacks.
        onTransitionHalf = halfCallback;
        onTransitionPreEnd = preEndCallback;
        onTransitionEnd = endCallback;
           
        // The object is reactivated first because OnAwake and OnTransitionEnd leave it inactive.
        gameObject.SetActive(true);
        animator.SetTrigger("Transition");
        isTransition = true;
    }

    /// <summary>
    /// 转场动画过半回调
    /// </summary>
    public virtual void OnTransitionHalf()
    {
        if (onTransitionHalf != null)
        {
            onTransitionHalf();
        }
    }
    
    /// <summary>
    /// 转场动画接近结束回调
    /// </summary>
    public virtual void OnTransitionPreEnd()
    {
        if (onTransitionPreEnd != null)
        {
            onTransitionPreEnd();
        }
    }
    
    /// <summary>
    /// 转场动画结束回调
    /// </summary>
    public virtual void OnTransitionEnd()
    {
        if (onTransitionEnd != null)
        {
            onTransitionEnd();
        }
        // The flag is cleared only after the end callback, so that callback still sees
        // isTransition as true.
        isTransition = false;
        gameObject.SetActive(false);
    }

}
