/*
 * An asset, created from the ProjectContent menu, that overrides
 * DefaultFormattingLogic.GetFormattedText. It keeps a serialized TextAsset and a runtime
 * NotificationFormattingDataConfig. That config wraps an array of NotificationFormattingData and
 * offers a TryGetData lookup by string id.
 */
using Raldetra.LocalNotifications.Data.FormattingLogic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

namespace Modules.Notifications.Scripts.Data.FormattingLogic
{
    [CreateAssetMenu(fileName = "FormattingLogicFromJson", menuName = "ProjectContent/NotificationSystemConfigs/FormattingLogic/Json", order = 1)]
    public class FormattingLogicFromJson : DefaultFormattingLogic
    {
        [SerializeField]
        private TextAsset jsonTextAsset;
        /// <summary>
        /// This field is private and has no SerializeField, so Unity never saves it with the asset,
        /// and it starts empty on each load.
        /// </summary>
        private NotificationFormattingDataConfig dataConfig;

        public override string GetFormattedText(string text)
        {
            if (!TryGetData(text, out NotificationFormattingData data) || !data.needFormatting)
                return text;

            return string.Format(data.formatText, data.needUsernameFormat ? CustomNotificationsData.Username : data.formatArg);
        }

        private bool TryGetData(string id, out NotificationFormattingData data)
        {
            if (dataConfig == null)
                DeserializeJson();

            return dataConfig.TryGetData(id, out data);
        }

        private void DeserializeJson()
        {
            dataConfig = JsonConvert.DeserializeObject<NotificationFormattingDataConfig>(jsonTextAsset.text);
        }
        
        private void UpdateJson()
        {
            
        }
    }
    
    [System.Serializable]
    public class NotificationFormattingDataConfig
    {
        /// <summary>
        /// The field is public on a Serializable class, so both Unity serialization and Json.NET
        /// can fill it.
        /// </summary>
        public NotificationFormattingData[] datas;
        
        public bool TryGetData(string id, out NotificationFormattingData data)
        {
            for (int i = 0; i < datas.Length; i++)
            {
                if (datas[i].id == id)
                {
                    data = datas[i];
                    return true;
                }
            }

            data = default(NotificationFormattingData);
            return false;
        }
    }
}
