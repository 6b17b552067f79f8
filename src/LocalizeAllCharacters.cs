using UnityEngine;

/// <summary>A dummy class whose sole purpose is to create a reference to all the characters in the advanced font at build time.</summary>
public class LocalizeAllCharacters : MonoBehaviour
{
    void Awake()
    {
        // Removes only this component at runtime; the object and its references stay.
        DestroyObject(this);
    }
}
