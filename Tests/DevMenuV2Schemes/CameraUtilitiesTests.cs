/*
 * Drives the standalone camera utilities widget against a camera named Main Camera, covering the
 * size slider, applying a preset, the distance slider and refreshing the camera list.
 */
using QuareTix.V2;
using Tests.Common;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.DevMenuV2Schemes
{
    public class CameraUtilitiesTests : SceneTest
    {
        [Fact]
        public void SlidersAndPresetsMoveTheChosenCamera()
        {
            var cam = new GameObject("Main Camera").AddComponent<Camera>();
            var content = Object.Instantiate(Resources.Load<DevContent>("DevContent"));
            var view = content.AddWidget(new StaticCameraUtilitiesModel()).widgetInstance;
            var presets = view.transform.Find("presetsDropdown").GetComponent<Dropdown>();
            // Only the text before the first " (" is compared. The dropdown sits at 0 with Top and
            // Side, and the camera still has Unity's default orthographic size 5.
            Assert.Equal("dropdown=0 [Top|Side]", presets.Describe().Split(" (")[0]);
            Assert.Equal(5f, cam.orthographicSize);

            // Worked example: slider value 30 gives orthographic size 15, while the label shows
            // the raw 30.
            view.transform.Find("cameraSizeSlider").GetComponent<Slider>().value = 30;
            Assert.Equal(15f, cam.orthographicSize);
            Assert.Equal("Size: 30", view.transform.Find("cameraSizeLabel").GetComponent<Text>().text);

            presets.value = 1;
            view.transform.Find("applyPresetButton").GetComponent<Button>().onClick.Invoke();
            Assert.Equal(new Vector3(15, 2, 0), cam.transform.localPosition);
            Assert.False(cam.orthographic);
            // Side switches to perspective with a 40 degree field of view and a yaw of −90,
            // leaving the orthographic size at 15.
            Assert.Equal((40f, 15f), (cam.fieldOfView, cam.orthographicSize));
            Assert.Equal(Quaternion.Euler(0, -90, 0), cam.transform.localRotation);

            view.transform.Find("cameraDistanceSlider").GetComponent<Slider>().value = 3;
            // Distance moves the camera back from the preset position along its forward axis, 3
            // units here.
            Assert.Equal(new Vector3(15, 2, 0) - cam.transform.forward * 3, cam.transform.localPosition);
            Assert.Equal("Distance: 3", view.transform.Find("cameraDistanceLabel").GetComponent<Text>().text);

            new GameObject("Later Camera").AddComponent<Camera>();
            view.transform.Find("enumerateCamerasButton").GetComponent<Button>().onClick.Invoke();
            Assert.Contains("Later Camera", view.transform.Find("cameraDropdown").GetComponent<Dropdown>().Describe());
        }
    }
}
