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
        return gameObject.TryGetComponent(out T component) ? component : gameObject.AddComponent<T>();
    }

    public static void RemoveComponentIfExists<T>(this GameObject gameObject) where T : Component
    {
        if (gameObject.TryGetComponent(out T component))
            UnityEngine.Object.Destroy(component);
    }

    
    public static void DestroyAllChildren(this Transform transform)
    {
        transform.DestroyChildren(transform.childCount);
    }
    
    public static void DestroyChildren(this Transform transform, int count)
    {
        for (int i = Math.Min(count, transform.childCount) - 1; i >= 0; i--)
            UnityEngine.Object.Destroy(transform.GetChild(i).gameObject);
    }
    
    
    public static bool IsValid(this GameObject gameObject)
    {
        return gameObject != null && gameObject.activeInHierarchy;
    }

    public static bool IsValid(this MonoBehaviour component)
    {
        return component != null && component.isActiveAndEnabled;
    }


    public static void SetLayerRecursively(this GameObject go, int layerNumber) 
    {
        go.layer = layerNumber;
        foreach (Transform child in go.transform)
            child.gameObject.SetLayerRecursively(layerNumber);
    }

    public static void SetActive(this Component c, bool isActive)
    {
        c.gameObject.SetActive(isActive);
    }
    
    public static void PinToSurface(GameObject gameObject)
    {
        
    }
}
