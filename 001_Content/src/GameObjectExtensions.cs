using System;
using UnityEngine;
using Random = UnityEngine.Random;
#if UNITY_EDITOR
using UnityEditor;
#endif

public static class GameObjectExtensions
{
    public static T AddMissingComponent<T>(this GameObject gameObject) where T : Component
    {
        return null;
    }

    public static void RemoveComponentIfExists<T>(this GameObject gameObject) where T : Component
    {
        
    }

    
    public static void DestroyAllChildren(this Transform transform)
    {
        
    }
    
    public static void DestroyChildren(this Transform transform, int count)
    {

    }
    
    
    public static bool IsValid(this GameObject gameObject)
    {
        return default(bool);
    }

    public static bool IsValid(this MonoBehaviour component)
    {
        return default(bool);
    }


    public static void SetLayerRecursively(this GameObject go, int layerNumber) 
    {
        
    }

    public static void SetActive(this Component c, bool isActive)
    {
        
    }
    
    public static void PinToSurface(GameObject gameObject)
    {
        
    }
}
