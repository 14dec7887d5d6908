using UnityEngine;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

public class InstallReffererBridge : MonoBehaviour {
    
    // Singleton instance
    private static InstallReffererBridge _instance;
    
    // The pending request for attribution details
    private static TaskCompletionSource<string> _taskCompletion;
    
    #if UNITY_ANDROID && !UNITY_EDITOR
    [DllImport ("installReferrer-android", EntryPoint = "attributionDetails")]
    private static extern void attributionDetails();
    #endif
    
    void Awake()
    {
        // This object will not get destroyed when loading another scene
        DontDestroyOnLoad(this);
        
        // The first instance
        if (_instance == null) {
            _instance = this;
        }
        else // Other objects that erroneously attempt to instantiate will end up here
        {
            // Destroy the extra created objects
            Destroy(this.gameObject);
        }
    }
    
    public static Task<string> GetAttributionDetails ()
    {
        // Initialise the taskCompletionSource
        TaskCompletionSource<string> taskCompletion = new TaskCompletionSource<string>();
        
        // Keep the pending request
        _taskCompletion = taskCompletion;
        
        #if UNITY_ANDROID && !UNITY_EDITOR
        attributionDetails ();
        #elif UNITY_IOS && !UNITY_EDITOR
        taskCompletion.TrySetResult("");
        #else
        taskCompletion.TrySetResult("");
        #endif
        
        return taskCompletion.Task;
    }
    
    public void AndroidCallback (string message)
    {
        if (null != _taskCompletion)
            _taskCompletion.TrySetResult(message);
    }

    public void IosCallback(string message) {
        if (null != _taskCompletion)
          _taskCompletion.TrySetResult(message);
    }
    
}
