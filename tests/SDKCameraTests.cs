/*
 * Drives SDKCamera as Unity would, with Start on the scene's camera and Update on a frame, then
 * finds the eye and receive cameras it makes by name to check their placement, settings, drawing,
 * eye distance and tags. Because GameObject.Find gives the newest object of a name and objects
 * from earlier tests stay in the engine's scene, each test reads the cameras made by its own
 * Start.
 */
using FenlaRa.SDK;
using UnityEngine;
using Xunit;

public class SDKCameraTests
{
    // The scene's camera with SDKCamera on it, started as Unity would start it.
    static SDKCamera Started(GameObject sceneCamera)
    {
        // The eye textures expected below, 1201 x 1461, come from this 1920 x 1080 screen, so it
        // is set before Start.
        Screen.SetResolution(1920, 1080, true);
        SDKCamera stereo = sceneCamera.AddComponent<SDKCamera>();
        stereo.Start();
        return stereo;
    }

    static GameObject SceneCamera()
    {
        GameObject sceneCamera = new GameObject("Main Camera");
        sceneCamera.AddComponent<Camera>();
        return sceneCamera;
    }

    [Fact]
    public void StartSplitsTheCameraIntoTwoEyesAndAReceiveCamera()
    {
        GameObject sceneCamera = SceneCamera();
        sceneCamera.layer = 8;
        // Set before Start, so the receive camera is expected 1000 along x and y from here, at
        // (1001, 1002, 3).
        sceneCamera.transform.position = new Vector3(1.0F, 2.0F, 3.0F);
        Camera org = sceneCamera.GetComponent<Camera>();
        org.cullingMask = 5;
        Started(sceneCamera);

        Assert.Equal(ScreenOrientation.LandscapeRight, Screen.orientation);
        Assert.False(org.enabled);
        foreach (string name in new[] { "CameraL", "CameraR" })
        {
            GameObject eye = GameObject.Find(name);
            Camera camera = eye.GetComponent<Camera>();
            Assert.Same(sceneCamera.transform, eye.transform.parent);
            // Each eye is offset by stadia, 0.032 as SDKCamera sets it, to the left or right of
            // the scene camera.
            Assert.Equal(name == "CameraL" ? -0.032F : 0.032F, eye.transform.localPosition.x);
            Assert.Equal(106.092F, camera.fieldOfView);
            // 1201 / 1461 is about 0.82204, the shape of the eye texture itself.
            Assert.Equal(0.8220397F, camera.aspect);
            Assert.Equal(1201, camera.targetTexture.width);
            Assert.Equal(1461, camera.targetTexture.height);
            Assert.Equal(16, camera.targetTexture.depth);
            Assert.Equal(8, camera.targetTexture.antiAliasing);
            Assert.Equal(5, camera.cullingMask);
            Assert.Equal(8, eye.layer);
        }
        GameObject receive = GameObject.Find("ReceiveCamera");
        Camera receiveCamera = receive.GetComponent<Camera>();
        Assert.Equal(new Vector3(1001.0F, 1002.0F, 3.0F), receive.transform.position);
        Assert.True(receiveCamera.orthographic);
        Assert.Equal(1.0F, receiveCamera.orthographicSize);
        Assert.Equal(99.0F, receiveCamera.depth);
        Assert.Equal(CameraClearFlags.Nothing, receiveCamera.clearFlags);
    }

    [Fact]
    public void StartMakesNothingWithoutACamera()
    {
        Started(SceneCamera());
        GameObject receive = GameObject.Find("ReceiveCamera");
        GameObject eye = GameObject.Find("CameraL");

        // An object without a Camera makes no new cameras, so Find still returns those made by the
        // first Start.
        Started(new GameObject("Empty"));
        Assert.Same(receive, GameObject.Find("ReceiveCamera"));
        Assert.Same(eye, GameObject.Find("CameraL"));
    }

    [Fact]
    public void EachFrameDrawsBothEyesBesideTheReceiveCamera()
    {
        SDKCamera stereo = Started(SceneCamera());
        (string log, string errors) = Output.Of(stereo.Update);
        // Both eyes are drawn 1 in front of the receive camera at (1000, 1000, 0) and 0.8888889 to
        // either side, which is 1920 / 2 / 1080.
        Assert.Equal(
            "DrawMesh: 4225 vertices at (999.1111, 1000, 1), shader MatShader, texture 1201x1461\n" +
            "DrawMesh: 4225 vertices at (1000.8889, 1000, 1), shader MatShader, texture 1201x1461\n",
            log.Replace("\r", ""));
        Assert.Equal("", errors);
    }

    [Fact]
    public void StadiaHasAFloorAndAChangeShowsAtTheNextUpdate()
    {
        SDKCamera stereo = Started(SceneCamera());
        // Values below 0.032 are not taken, so the previous 0.032 reads back.
        stereo.sdk.stadia = 0.01F;
        Assert.Equal(0.032F, stereo.sdk.stadia);

        stereo.sdk.stadia = 0.05F;
        // The new distance reaches the eyes only when Update runs.
        Output.Of(stereo.Update);
        Assert.Equal(-0.05F, GameObject.Find("CameraL").transform.localPosition.x);
        Assert.Equal(0.05F, GameObject.Find("CameraR").transform.localPosition.x);
    }

    [Fact]
    public void EyeTagsAreSetAfterStartAndAnEmptyOneIsUntagged()
    {
        GameObject sceneCamera = SceneCamera();
        SDKCamera stereo = sceneCamera.AddComponent<SDKCamera>();
        stereo.sdk.TagOfCameraL = "Player";
        // Before Start the tag is not kept and the getter gives an empty string.
        Assert.Equal("", stereo.sdk.TagOfCameraL);

        stereo.Start();
        stereo.sdk.TagOfCameraL = "Player";
        stereo.sdk.TagOfCameraR = "MainCamera";
        Assert.Equal("Player", GameObject.Find("CameraL").tag);
        Assert.Equal("MainCamera", stereo.sdk.TagOfCameraR);

        stereo.sdk.TagOfCameraL = "";
        stereo.sdk.TagOfCameraR = "";
        // An empty tag is stored as Untagged, both on the eye and in what the getter returns.
        Assert.Equal("Untagged", stereo.sdk.TagOfCameraL);
        Assert.Equal("Untagged", GameObject.Find("CameraR").tag);
    }

    [Fact]
    public void UpdateCamearaPropsCopiesTheOriginalsSettingsToBothEyes()
    {
        GameObject sceneCamera = SceneCamera();
        SDKCamera stereo = sceneCamera.AddComponent<SDKCamera>();
        // Before Start there are no eyes to copy to.
        stereo.sdk.UpdateCamearaProps();
        stereo.Start();
        Camera org = sceneCamera.GetComponent<Camera>();
        org.clearFlags = CameraClearFlags.Depth;
        org.backgroundColor = new Color(0.1F, 0.2F, 0.3F, 1.0F);
        org.cullingMask = 3;
        org.farClipPlane = 500.0F;
        org.nearClipPlane = 0.5F;
        org.depth = 2.0F;
        org.useOcclusionCulling = true;
        org.hdr = true;
        // Settings changed on the original camera after Start are copied to both eyes by this
        // call.
        stereo.sdk.UpdateCamearaProps();

        foreach (string name in new[] { "CameraL", "CameraR" })
        {
            Camera camera = GameObject.Find(name).GetComponent<Camera>();
            Assert.Equal(CameraClearFlags.Depth, camera.clearFlags);
            Assert.Equal(new Color(0.1F, 0.2F, 0.3F, 1.0F), camera.backgroundColor);
            Assert.Equal(3, camera.cullingMask);
            Assert.Equal(500.0F, camera.farClipPlane);
            Assert.Equal(0.5F, camera.nearClipPlane);
            Assert.Equal(2.0F, camera.depth);
            Assert.True(camera.useOcclusionCulling);
            Assert.True(camera.hdr);
        }
    }
}
