/*
 * Editor-created asset holding the App Store numeric app id and the AdMob application ids for iOS
 * and Android, made from the Dev/Raldetra menu.
 */
using UnityEngine;
using UnityEngine.Serialization;

[CreateAssetMenu(fileName = "RaldetraAdsData", menuName = "Dev/Raldetra/RaldetraAdsData", order = 2)]
public class RaldetraAdsData : ScriptableObject
{
    [Header("<size=16>Apple AppStore numberId for ASO event</size>")]
    [FormerlySerializedAs("AppstoreAppId")]
    public string AppstoreAppId;
    
    [Header("<size=16><color=cyan>Ad Mob Config</color></size>")]
    public string AdMobIosApplicationId;
    public string AdMobAndroidApplicationId;
}
