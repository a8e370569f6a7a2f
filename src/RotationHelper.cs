using UnityEngine;
using DG.Tweening;

/// <summary>
/// This script will rotate the gameobject based on the rotation value.
/// </summary>
public class RotationHelper : MonoBehaviour
{
    public float duration;
    public int rotation;


    /// <summary>
    /// Adds rotation degrees about local x every duration seconds at a constant rate, looping
    /// forever.
    /// </summary>
    void Start()
    {
        // perform a local rotation animation
        transform.DORotate(new Vector3(rotation, 0, 0), duration, RotateMode.LocalAxisAdd).SetEase(Ease.Linear).SetLoops(-1);
    }
}
