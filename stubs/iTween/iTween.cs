// Stand-in for the iTween tweening plug-in: a tween is an iTween component; only Pause and Resume are rebuilt.
using UnityEngine;

/// <summary>
/// A tween on its GameObject; a disabled one is paused.
/// </summary>
public class iTween : MonoBehaviour
{
    /// <summary>
    /// Pauses the tweens on the object, and on its children (active or not) when asked.
    /// </summary>
    public static void Pause(GameObject _target, bool _includeChildren)
    {
        SetEnabled(_target, _includeChildren, false);
    }

    /// <summary>
    /// Resumes the tweens on the object, and on its children (active or not) when asked.
    /// </summary>
    public static void Resume(GameObject _target, bool _includeChildren)
    {
        SetEnabled(_target, _includeChildren, true);
    }

    private static void SetEnabled(GameObject _target, bool _includeChildren, bool _enabled)
    {
        foreach (iTween tween in _includeChildren ? _target.GetComponentsInChildren<iTween>(true) : _target.GetComponents<iTween>())
        {
            tween.enabled = _enabled;
        }
    }
}
