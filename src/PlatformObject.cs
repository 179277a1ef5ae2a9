using UnityEngine;
using System;

/// <summary>
/// An object the title shows or hides by platform: iOS on an iPhone, Android elsewhere.
/// </summary>
[Serializable]
public class PlatformObject
{
    public GameObject target;
    public bool iOS;
    public bool Android;
}
