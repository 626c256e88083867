// Does Unity's part for the stereo view: a 1920x1080 screen, the scene's camera with SDKCamera on
// it, its Start once and its Update and OnGUI on a few frames; then the SDK's info.
using System;
using FenlaRa.SDK;
using UnityEngine;

Screen.SetResolution(1920, 1080, true);
GameObject sceneCamera = new GameObject("Main Camera");
sceneCamera.AddComponent<Camera>();
SDKCamera stereo = sceneCamera.AddComponent<SDKCamera>();
stereo.Start();
for (int frame = 0; frame < 3; frame++)
{
    stereo.Update();
    stereo.OnGUI();
}
Console.WriteLine(SDKLib.GetData());
