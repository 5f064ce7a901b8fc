/*
 * Declares UITransition as an empty subclass of UFSingleton<UITransition>.
 */
using UnityEngine;


public class UITransition : UFSingleton<UITransition>
{
    
}
