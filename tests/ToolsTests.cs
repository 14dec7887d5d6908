/*
 * Tests for the shared utility code: a root singleton component, a seeded random scope, array and
 * ordering helpers, bounds and scale math, child removal and the install referrer bridge. Tests
 * that create GameObjects first open a TestGame, which resets the player loop and points the data
 * path at a fresh temp folder. Tests that rely on destruction step that loop before they assert.
 * Parallel test runs are turned off for the assembly, so tests never share the static loop or
 * PlayerPrefs at the same time.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Raldetra.Core.Interfaces;
using Raldetra.Core.Utils;
using UnityEngine;
using Xunit;
using Random = UnityEngine.Random;

namespace Tests
{
    public class ToolsTests
    {
        private class Solo : RootSingletonManager<Solo>
        {
            public static Solo Current => Instance;
        }

        [Fact]
        public void RootSingletonKeepsTheFirstAndDestroysLaterCopies()
        {
            using var game = new TestGame();
            var first = new GameObject("first").AddComponent<Solo>();
            var second = new GameObject("second").AddComponent<Solo>();
            // Lets a few frames pass, so the second copy has been dealt with before the asserts
            // read the singleton.
            game.Run(0.1f);

            Assert.Same(first, Solo.Current);
            // Unity's bool conversion of an Object is false once it is destroyed, so these two
            // lines check which copy survived.
            Assert.True(first.gameObject);
            Assert.False(second.gameObject);
        }

        [Fact]
        public void PredictableRandomRepeatsForASeedAndRestoresTheGlobalState()
        {
            Random.InitState(7);
            var before = Random.state;
            float a, b;
            using (new PredictableRandom(42))
                a = Random.value;
            // The scope must put back the state that InitState(7) set, so code outside it is not
            // affected; the hash codes of the two states stand in for comparing them.
            Assert.Equal(before.GetHashCode(), Random.state.GetHashCode());
            // A second scope with the same seed must give the same first value as the first scope.
            using (new PredictableRandom(42))
                b = Random.value;
            Assert.Equal(a, b);
        }

        private class Ordered : IOrder
        {
            public int Order { get; set; }
        }

        [Fact]
        public void ShuffleWithASeedIsRepeatableAndOrderSorterSortsAscending()
        {
            var data = Enumerable.Range(0, 20).ToArray();
            // The same seed of 3 must give the same order both times; SubArray(4, 2) takes two
            // items starting at index 4, and since data[i] is i here, that is {4, 5}.
            Assert.Equal(data.Shuffle(3), data.Shuffle(3));
            Assert.Equal(new[] { 4, 5 }, data.SubArray(4, 2));

            var items = new[] { new Ordered { Order = 3 }, new Ordered { Order = 1 } }.ToList();
            // The sorter must put Order 1 ahead of Order 3.
            items.Sort(OrderExtension.Sorter);
            Assert.Equal(1, items[0].Order);
        }

        [Fact]
        public void BoundsComeFromTheRectWhenNoRendererOrCollider()
        {
            using var game = new TestGame();
            var go = new GameObject("panel");
            var rect = go.AddComponent<RectTransform>();
            rect.sizeDelta = new Vector2(4f, 2f);
            rect.position = new Vector3(1f, 1f, 0f);

            var bounds = GameObjectTools.GetGameObjectBounds(go);

            // With no renderer or collider, sizeDelta 4 by 2 becomes the bounds size with zero
            // depth, and the rect's position becomes the center.
            Assert.Equal(new Vector3(4f, 2f, 0f), bounds.size);
            Assert.Equal(new Vector3(1f, 1f, 0f), bounds.center);
            // 1.5 is the smaller of 6/2 and 6/4, the factor at which a 2 by 4 box fits inside a 6
            // by 6 one.
            Assert.Equal(1.5f, TransformTools.Calculate3DObjectScale(new Bounds(Vector3.zero, new Vector3(2, 4, 1)), new Bounds(Vector3.zero, new Vector3(6, 6, 1))));
        }

        [Fact]
        public void RemoveAllChildrenEmptiesATransform()
        {
            using var game = new TestGame();
            var parent = new GameObject("parent");
            new GameObject("a").transform.SetParent(parent.transform);
            new GameObject("b").transform.SetParent(parent.transform);

            TransformTools.RemoveAllChildren(parent.transform);
            // Frames must pass before childCount is read, so the removal has taken effect.
            game.Run(0.1f);

            Assert.Equal(0, parent.transform.childCount);
        }

        [Fact]
        public async Task InstallReferrerAnswersEmptyOffAndroid()
        {
            // No TestGame is needed here: off Android the bridge answers with an empty string.
            Assert.Equal("", await InstallReffererBridge.GetAttributionDetails());
        }
    }
}
