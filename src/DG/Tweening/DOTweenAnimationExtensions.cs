/*
 * Adds a Type extension that tells whether a type is the given base type or derives from it.
 */
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using System;
using DG.Tweening.Core;
using DG.Tweening.Core.Enums;
using UnityEngine;
using UnityEngine.Serialization;

namespace DG.Tweening
{
    public static class DOTweenAnimationExtensions
    {
        /// <summary>
        /// Returns true if the type T is of the given subclass
        /// </summary>
        /// <param name="t">Type to check this type against</param>
        /// <param name="tBase">The type to detect as the base</param>
        /// <returns></returns>
        public static bool IsSameOrSubclassOf(this Type t, Type tBase)
        {
            // IsSubclassOf returns false for the type itself, so equality is checked separately.
            // Interfaces that t implements do not count as tBase.
            return t.IsSubclassOf(tBase) || t == tBase;
        }
    }
}
