using System;
using System.Collections.Generic;
using System.Linq;
using AssetsContent.Scripts.Game.Skins;
using AssetsContent.Scripts.Game.Skins.Data;
using Raldetra.Core.Analytics;
using Raldetra.GameCore.Model;
using Modules.Core.Modules.Scripts.Model.User;
using UnityEngine;
using Random = UnityEngine.Random;

namespace AssetsContent.Scripts.UI.Panels.Shop {

    public class ShopModel {

        private ShopItemData[] drillsData;
        private string equippedDrillId;

        private SkinConfig[] drillsConfig => skinData.GetSkins().Where(skinConfig => skinConfig.category == ESkinType.Drill).ToArray();
        private readonly SkinData skinData;
        private readonly SkinsConfig skinsConfig;
        
        private readonly User user;
        private readonly IAnalytics analytics;
        private readonly CustomGameConfig customGameConfig;

        public ShopItemData[] GetDrillsData() {
            return drillsData;
        }

        public void GenerateData() {
           
        }

        public bool HasUnlockedSkins() {
            return skinData.GetUnlockedSkins().Length > 1;
        }

        public string GetEquippedIdBy(ESkinType skinType) {
            return skinData.CurrentSkins.GetSkinId(skinType);
        }

        public void UpdateData() {
           UpdateDrillsData();
        }

        private void UpdateDrillsData() {
            drillsData = drillsConfig.Select(d => new ShopItemData(d)).ToArray();
            equippedDrillId = drillsData.FirstOrDefault(d => d.skinState == SkinState.Equipped)?.id;
        }

        public void TryEquipDrill(string id) {
            var drill = drillsConfig.FirstOrDefault(d => d.id == id);
            if (drill == null) {
                Debug.LogError($"SkinConfig is not found {nameof(ESkinType.Drill)} - id is {id}");
                return;
            }

            skinData.UpdateSkinsState(drill);
            UpdateData();
        }

        public EShopWindowResultType TryUnlockRandomDrillSkin(float price) {
            var locked = drillsConfig.Where(skinConfig => !skinData.IsSkinUnlocked(skinConfig.id)).ToList();
            if (locked.Count == 0) {
                return EShopWindowResultType.NoMoreSkins;
            }

            if (user.CoinsCount < price) {
                return EShopWindowResultType.HaveNoEnoughCoins;
            }

            user.RemoveCoins((int)(price * 100));
            skinData.UpdateUnlockedSkins(GetUniqueSkin(locked));

            return EShopWindowResultType.Success;
        }

        private SkinConfig GetUniqueSkin(List<SkinConfig> lockedSkins) {
            var finalRandom = Random.Range(0f, 100f);

            customGameConfig.Skins.TryGetValue(floatConfig => floatConfig.Key >= finalRandom, out var config);

            if (config != null) {
                if (config.Value == ERareType.Sales) {
                    var reward = (int)customGameConfig.SkinsSalesConfig.Config.Value;
                    ApplyReward(reward);
                }

                var type = config.Value.ToString().ToLower();
                var uniqueSkin = lockedSkins
                    .Where(skinConfig => skinConfig.rare.ToLower() == type)
                    .ToList()
                    .GetRandomOne();
                lockedSkins.Remove(uniqueSkin);
                return uniqueSkin;
            }
            else {
                return lockedSkins.GetRandomOne();
            }
        }

        public void ApplyReward(int coinsCount) {
            user.AddCoins(coinsCount);
        }

        public void DisableNotify(ESkinType skinType) {
            skinData.UpdateIsSkinHaveUpdateSkin(skinType, false);
        }

        public bool CheckNotify(ESkinType skinType) {
            return skinData.IsSkinHaveUpdateSkin(skinType);
        }

        public void IncrementAdClicked() {
            skinData.IncrementAdClicked();
        }

        public void UpdateLastAdClickedTime() {
            skinData.LastTimeAdClicked = DateTime.Now;
        }

        public void ResetAdClickCount() {
            skinData.CurrentAdClickedCount = 0;
        }

        // ANALYTICS
        private void SendGetItemEvent(ESkinType skinType, string id, float price) {
            var skinTypeToEvent = new Dictionary<ESkinType, string> {
                { ESkinType.Drill, LocalAnalyticEvents.DRILLS }
            };

            if (!skinTypeToEvent.TryGetValue(skinType, out var nameEvent)) {
                Debug.LogError($"{skinType} is not found in {skinTypeToEvent}");
                return;
            }

            var eventParam = new Dictionary<string, object> {
                { LocalAnalyticEvents.P_ITEM_ID, id },
                { LocalAnalyticEvents.P_PRICE, price },
                { LocalAnalyticEvents.P_CURRENCY, "coin" }
            };

            analytics.SendEvent(nameEvent, eventParam);
        }

        public void SendOpenShopEvent() {
            var openShopParam = new Dictionary<string, object> { { LocalAnalyticEvents.P_SCREEN, "Shop" } };
            analytics.SendEvent(LocalAnalyticEvents.OPEN_SCREEN, openShopParam);
        }

        public void SendCloseShopEvent() {
            var closeShopParam = new Dictionary<string, object> { { LocalAnalyticEvents.P_SCREEN, "Shop" } };
            analytics.SendEvent(LocalAnalyticEvents.CLOSE_SCREEN, closeShopParam);
        }

    }
}
