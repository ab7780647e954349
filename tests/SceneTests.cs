/*
 * Checks two components in the GameObject test scene, where GameObject.PlayFrame advances play by
 * the given seconds. AudioController plays its clip when activated and deactivates the object once
 * a non-looping clip has played out. UIOrderLayer pushes its order to renderer sorting orders.
 */
using UnityEngine;
using Xunit;

namespace ValsaTor.Tests
{
    public class SceneTests : Phone
    {
        /// <summary>
        /// The object is built inactive and activated only after the clip and loop flag are set, so
        /// the controller starts with a configured sound. The clip has 22050 samples at 44100 Hz,
        /// so it is 0.5 s long.
        /// </summary>
        private static AudioSource NewSound(bool isLoop)
        {
            GameObject sound = new GameObject("Sound");
            sound.SetActive(false);
            AudioSource source = sound.AddComponent<AudioSource>();
            AudioController controller = sound.AddComponent<AudioController>();
            controller.clip = AudioClip.Create("click", 22050, 1, 44100, false);
            controller.IsLoop = isLoop;
            sound.SetActive(true);
            return source;
        }

        [Fact]
        public void PooledSoundPlaysForItsClipAndIsHandedBack()
        {
            AudioSource source = NewSound(false);
            Assert.True(source.isPlaying);
            // At 0.3 s the 0.5 s clip is still running. By 0.6 s it has ended, so the source stops
            // and the object is deactivated for reuse, and reactivating it plays the clip again.
            GameObject.PlayFrame(0.3f);
            Assert.True(source.gameObject.activeSelf);
            GameObject.PlayFrame(0.3f);
            Assert.False(source.isPlaying);
            Assert.False(source.gameObject.activeSelf);

            source.gameObject.SetActive(true);
            Assert.True(source.isPlaying);
        }

        [Fact]
        public void LoopingSoundWithNoLengthIsNeverHandedBack()
        {
            // A looping sound keeps playing and stays active even after 100 s.
            AudioSource source = NewSound(true);
            GameObject.PlayFrame(100f);
            Assert.True(source.isPlaying);
            Assert.True(source.gameObject.activeSelf);
        }

        [Theory]
        [InlineData(true, 5)]
        [InlineData(false, 0)]
        public void SortingOrderReachesTheChildrenOnlyWithIncludeChild(bool includeChild, int childOrder)
        {
            GameObject panel = new GameObject("Panel");
            // The panel is activated last, so the layer applies order 5 once its flags are set.
            // The child keeps the default order 0 unless IncludeChild is on.
            panel.SetActive(false);
            Renderer panelRenderer = panel.AddComponent<Renderer>();
            GameObject icon = new GameObject("Icon");
            icon.transform.parent = panel.transform;
            Renderer iconRenderer = icon.AddComponent<Renderer>();
            UIOrderLayer layer = panel.AddComponent<UIOrderLayer>();
            layer.order = 5;
            layer.IncludeChild = includeChild;
            layer.IsRealTime = true;
            panel.SetActive(true);
            Assert.Equal(5, panelRenderer.sortingOrder);
            Assert.Equal(childOrder, iconRenderer.sortingOrder);

            // With IsRealTime on, the new order is picked up on the next frame.
            layer.order = 9;
            GameObject.PlayFrame(0.1f);
            Assert.Equal(9, panelRenderer.sortingOrder);
        }
    }
}
