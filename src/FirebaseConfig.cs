using UnityEngine;

// The Firebase settings asset that FirebaseInstaller binds for FirebaseManager and FirebaseWaiter.
public class FirebaseConfig : ScriptableObject
{
}
