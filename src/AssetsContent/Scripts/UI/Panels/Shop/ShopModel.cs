/*
 * Shop logic for player skins, shared by the shop panel. It combines persisted skin state in
 * SkinData, the skin list in SkinsConfig, and the user's coin balance. The constructor makes sure
 * default skins are unlocked and one is equipped. UpdateData rebuilds a cached array of items with
 * a status for each skin; GetDrillsData only returns that cache, so UpdateData or GenerateData
 * must run first. Purchases, equips, ad counters and screen analytics go through here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AssetsContent.Scripts.Game.Skins;
using AssetsContent.Scripts.Game.Skins.Data;
using Raldetra.Core.Analytics;
using Raldetra.GameCore.Model;
using Modules.Core.Modules.Scripts.Model.User;
using UnityEngine;
using Zenject;
using Random = UnityEngine.Random;

namespace AssetsContent.Scripts.UI.Panels.Shop {

    public class ShopModel {

        /// <summary>
        /// Stays null until UpdateData runs, and is replaced rather than edited on each refresh.
        /// </summary>
        private ShopItemData[] drillsData;
        /// <summary>
        /// Id of the entry marked Selected in the last refresh, or null if no config entry matches
        /// the current skin.
        /// </summary>
        private string equippedDrillId;

        /// <summary>
        /// Re-queried from the config on every access; it is not cached.
        /// </summary>
        private SkinConfig[] drillsConfig => skinsConfig.GetSkins(ESkinType.PlayerSkin);
        private readonly SkinData skinData;
        private readonly SkinsConfig skinsConfig;
        
        private readonly User user;
        private readonly IAnalytics analytics;
        private readonly CustomGameConfig customGameConfig;

        [Inject]
        public ShopModel(SkinData skinData, SkinsConfig skinsConfig, User user, IAnalytics analytics, CustomGameConfig customGameConfig) {
            this.skinData = skinData;
            this.skinsConfig = skinsConfig;
            this.user = user;
            this.analytics = analytics;
            this.customGameConfig = customGameConfig;
            // Unlocks every default skin that is still locked, so two default skins both end up
            // unlocked on first run.
            foreach (var skin in drillsConfig.Where(d => d.Info.IsDefault && !skinData.IsSkinUnlocked(d.Id)))
                skinData.UpdateUnlockedSkins(skin);
            // Equips the first default skin only when nothing is equipped. With no default skin
            // configured, CurrentSkin stays null.
            if (skinData.CurrentSkin == null && drillsConfig.Any(d => d.Info.IsDefault))
                skinData.UpdateSkinsState(drillsConfig.First(d => d.Info.IsDefault));
        }

        public ShopItemData[] GetDrillsData() {
            return drillsData;
        }

        public void GenerateData() {
            UpdateData();
        }

        public bool HasUnlockedSkins() {
            // True only with two or more unlocked skins; a single unlocked skin, such as a default
            // one, gives false.
            return skinData.GetUnlockedSkins().Length > 1;
        }

        public string GetEquippedIdBy(ESkinType skinType) {
            // The skin type is ignored; the single current skin is returned for any type.
            return skinData.CurrentSkin;
        }

        public void UpdateData() {
           UpdateDrillsData();
        }

        private void UpdateDrillsData() {
            // Selected takes precedence over Unlocked, which takes precedence over Locked. For
            // example, an unlocked skin "a" that is also current shows as Selected.
            drillsData = drillsConfig.Select(d => new ShopItemData(d, d.Id == skinData.CurrentSkin ? ESkinStatus.Selected : skinData.IsSkinUnlocked(d.Id) ? ESkinStatus.Unlocked : ESkinStatus.Locked)).ToArray();
            equippedDrillId = drillsData.FirstOrDefault(d => d.Status == ESkinStatus.Selected)?.Id;
        }

        public void TryEquipDrill(string id) {
            var drill = drillsConfig.FirstOrDefault(d => d.Id == id);
            // An unknown id is detected through a null Id on the FirstOrDefault result; the method
            // logs and leaves state unchanged.
            if (drill.Id == null) {
                Debug.LogError($"SkinConfig is not found {nameof(ESkinType.PlayerSkin)} - id is {id}");
                return;
            }

            // Refreshing after the state update makes the cached items show the new selection.
            skinData.UpdateSkinsState(drill);
            UpdateData();
        }

        /// <summary>
        /// NoSkins is checked before NoMoney, so with every skin unlocked and zero coins the result
        /// is NoSkins. Coins are taken only on Success; for example, price 100 with 250 coins
        /// leaves 150.
        /// </summary>
        public EShopWindowResultType TryUnlockRandomDrillSkin(float price) {
            var locked = drillsConfig.Where(skinConfig => !skinData.IsSkinUnlocked(skinConfig.Id)).ToList();
            if (locked.Count == 0) {
                return EShopWindowResultType.NoSkins;
            }

            if (user.CoinsCount < price) {
                return EShopWindowResultType.NoMoney;
            }

            user.CoinsCount -= price;
            skinData.UpdateUnlockedSkins(GetUniqueSkin(locked));

            return EShopWindowResultType.Success;
        }

        private SkinConfig GetUniqueSkin(List<SkinConfig> lockedSkins) {
            // The int overload of Random.Range excludes its maximum, giving an index from 0 to
            // Count-1. The caller guarantees Count is above zero.
            return lockedSkins[Random.Range(0, lockedSkins.Count)];
        }

        public void ApplyReward(int coinsCount) {
            user.CoinsCount += coinsCount;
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
            // Stores local time, not UTC.
            skinData.LastTimeAdClicked = DateTime.Now;
        }

        public void ResetAdClickCount() {
            skinData.CurrentAdClickedCount = 0;
        }

        // ANALYTICS
        private void SendGetItemEvent(ESkinType skinType, string id, float price) {
            // Only PlayerSkin has an event name; any other type logs an error and sends nothing.
            var skinTypeToEvent = new Dictionary<ESkinType, string> {
                { ESkinType.PlayerSkin, LocalAnalyticEvents.DRILLS }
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

            analytics.CustomEvent(nameEvent, eventParam);
        }

        public void SendOpenShopEvent() {
            // Open and close events both tag the screen as "Shop".
            var openShopParam = new Dictionary<string, object> { { LocalAnalyticEvents.P_SCREEN, "Shop" } };
            analytics.CustomEvent(LocalAnalyticEvents.OPEN_SCREEN, openShopParam);
        }

        public void SendCloseShopEvent() {
            var closeShopParam = new Dictionary<string, object> { { LocalAnalyticEvents.P_SCREEN, "Shop" } };
            analytics.CustomEvent(LocalAnalyticEvents.CLOSE_SCREEN, closeShopParam);
        }

    }
}
