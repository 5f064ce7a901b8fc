/*
 * An empty subclass of Singleton<T>; the game reaches its managers through the inherited Instance.
 */
using UnityEngine;

public class UFSingleton<T> : Singleton<T> where T : MonoBehaviour
{
}
