/*
 * Drives a stereo camera rig from a host MonoBehaviour. Start disables the host's Camera and
 * creates two child capture cameras offset by stadia to the left and right, each rendering into
 * its own RenderTexture. It then creates a receive camera, and hands that camera, both textures
 * and two materials to glTexture. Update calls glTexture.UpdateDraw and re-places the child
 * cameras every frame. Start must succeed before Update or UpdateCamearaProps is called, since
 * only Start creates the child cameras.
 */
using UnityEngine;

namespace FenlaRa.SDK
{
    public class SDKClass
    {
        /// <summary>
        /// Filled in by CreateReceiveCamera; StartDraw runs on it once in MyStart, and UpdateDraw
        /// runs on it in every MyUpdate.
        /// </summary>
        private Gltexture glTexture = new Gltexture();
        private Camera orgCamera;
        private GameObject childrenCameraL;
        private GameObject childrenCameraR;
        private GameObject receiveCamera;
        private float calibration = 0.0F;

        private Texture2D text2D;
        private bool isStarted;
        private bool bCheck = false;
        private int iCheck = 0;

        /// <summary>
        /// Starts at 0 and is clamped only when the setter runs, so if stadia is never assigned,
        /// both capture cameras sit at the host's origin.
        /// </summary>
        private float _stadia;

        /// <summary>
        /// Each capture camera sits at minus or plus stadia on local x, so the cameras are 2 *
        /// stadia apart. Values at or below 0.032 become 0.032; for example, 0.02 gives a
        /// separation of 0.064.
        /// </summary>
        public float stadia
        {
            set
            {
                _stadia = value;
                if (_stadia <= 0.032F)
                {
                    _stadia = 0.032F;
                }
            }
            get
            {
                return _stadia;
            }
        }

        /// <summary>
        /// An empty string resets the tag to "Untagged". Before Start creates the camera, the
        /// setter does nothing and the getter returns an empty string.
        /// </summary>
        public string TagOfCameraL
        {
            set
            {
                if (childrenCameraL != null)
                {
                    if (value != string.Empty)
                    {
                        childrenCameraL.tag = value;
                    }
                    else
                    {
                        childrenCameraL.tag = "Untagged";
                    }
                }
            }
            get
            {
                string ret = string.Empty;
                if (childrenCameraL != null)
                {
                    ret = childrenCameraL.tag;
                }
                return ret;
            }
        }

        /// <summary>
        /// Same rules as TagOfCameraL, applied to the right camera.
        /// </summary>
        public string TagOfCameraR
        {
            set
            {
                if (childrenCameraR != null)
                {
                    if (value != string.Empty)
                    {
                        childrenCameraR.tag = value;
                    }
                    else
                    {
                        childrenCameraR.tag = "Untagged";
                    }
                }
            }
            get
            {
                string ret = string.Empty;
                if (childrenCameraR != null)
                {
                    ret = childrenCameraR.tag;
                }
                return ret;
            }
        }

        public void Start(MonoBehaviour mb)
        {
            MyStart(mb);
        }

        public void Update(MonoBehaviour mb)
        {
            MyUpdate(mb);
        }

        public void OnGUI()
        {
            MyOnGUI();
        }

        private void MyOnGUI()
        {
        }

        MonoBehaviour _mb = null;
        private Vector3 posL, posR;
        /// <summary>
        /// Added to the host's position to place both the receive camera and glTexture's mesh, 1000
        /// units along x and y from the host.
        /// </summary>
        private Vector3 receiveCameraPos = new Vector3(1000, 1000, 0.0F); 
        /// <summary>
        /// If the host has no Camera, this returns before any camera is created and isStarted stays
        /// false, so the child camera fields remain null.
        /// </summary>
        private void MyStart(MonoBehaviour mb)
        {
            Screen.orientation = ScreenOrientation.LandscapeRight;
            _mb = mb;

            orgCamera = _mb.GetComponent<Camera>();
            if (orgCamera == null)
            {
                return;
            }
            orgCamera.enabled = false;

            // Matches the receive camera position computed in CreateReceiveCamera, so the mesh
            // lies at the receive camera's position.
            glTexture.meshPos = new Vector3((_mb.transform.position.x + receiveCameraPos.x), (_mb.transform.position.y + receiveCameraPos.y), (_mb.transform.position.z + receiveCameraPos.z));
                
            

            CreatCamera();
            glTexture.StartDraw();
            isStarted = true;
        }

        /// <summary>
        /// Setting the positions every frame lets changes to stadia made after Start move the
        /// cameras.
        /// </summary>
        private void MyUpdate(MonoBehaviour mb)
        {
            glTexture.UpdateDraw();
            posL = new Vector3((-1.0F * stadia), 0.0F, 0.0F);
            childrenCameraL.transform.localPosition = posL;
            posR = new Vector3((+1.0F * stadia), 0.0F, 0.0F);
            childrenCameraR.transform.localPosition = posR;
            
        }

        /// <summary>
        /// Does nothing until MyStart has completed; after that it re-copies the host camera's
        /// settings to both capture cameras.
        /// </summary>
        public void UpdateCamearaProps()
        {
            if (isStarted)
            {
                CopyPropertiesFromOrgCameraToCaptureCamera();
            }
        }

        private void CopyPropertiesFromOrgCameraToCaptureCamera()
        {
            if ((orgCamera != null) 
                && (childrenCameraL != null)
                && (childrenCameraR != null)
                )
            {

                CopyCameraProperties(orgCamera, childrenCameraL.GetComponent<Camera>());
                CopyCameraProperties(orgCamera, childrenCameraR.GetComponent<Camera>());
            }
        }

        /// <summary>
        /// Copies only these eight settings, so fieldOfView, aspect and targetTexture from
        /// CreateCaptureCamera are kept.
        /// </summary>
        private void CopyCameraProperties(Camera src, Camera des)
        {
            des.clearFlags = src.clearFlags;
            des.backgroundColor = src.backgroundColor;
            des.cullingMask = src.cullingMask;
            des.farClipPlane = src.farClipPlane;
            des.nearClipPlane = src.nearClipPlane;
            des.depth = src.depth;
            des.useOcclusionCulling = src.useOcclusionCulling;
            des.hdr = src.hdr;
        }

        private void CopyLayerValueFromOgrObjToCaptureObj()
        {
            CopyLayerValue(_mb.gameObject, childrenCameraL);
            CopyLayerValue(_mb.gameObject, childrenCameraR);
        }

        private void CopyLayerValue(GameObject src, GameObject des)
        {
            des.layer = src.layer;
        }

        /// <summary>
        /// Assigns the new object through ref to the given field and parents it to the host, so
        /// localPosition is relative to the host.
        /// </summary>
        private Camera CreateCaptureCamera(Vector3 pos, ref GameObject CameraObj,string name)
        {
            CameraObj = new GameObject(name);
            CameraObj.transform.parent = _mb.transform;

            Camera ret = CameraObj.AddComponent<Camera>();
            CameraObj.AddComponent<GUILayer>();
            CameraObj.AddComponent("FlareLayer");
            CameraObj.transform.localPosition = pos;

            ret.fieldOfView = 106.092F;
            ret.backgroundColor = new Color(0.0F, 0.0F, 0.0F, 1.0F);
            // 1201 x 1461 pixels with a 16-bit depth buffer; the aspect below is 1201 / 1461 =
            // 0.8220397, matching this texture.
            ret.targetTexture = new RenderTexture(1201, 1461, 16);
            ret.targetTexture.antiAliasing = 8;
            ret.aspect = 0.8220397F;


            return ret;
        }

        /// <summary>
        /// The receive camera is not parented to the host. Orthographic size 1 makes its view 2
        /// units tall, depth 99 orders it after lower-depth cameras, and clear flags Nothing leave
        /// earlier output on screen.
        /// </summary>
        private void CreateReceiveCamera(Camera cameraL, Camera cameraR)
        {
            receiveCamera = new GameObject("ReceiveCamera");
            Camera ret = receiveCamera.AddComponent<Camera>();
            receiveCamera.transform.position = new Vector3((_mb.transform.position.x + receiveCameraPos.x), (_mb.transform.position.y + receiveCameraPos.y), (_mb.transform.position.z + receiveCameraPos.z));
            ret.backgroundColor = new Color(0.0F, 0.0F, 0.0F, 1.0F);
            ret.orthographic = true;
            ret.orthographicSize = 1;
            ret.depth = 99;
            ret.clearFlags = CameraClearFlags.Nothing;

            glTexture.mycamera = ret;
            // Both materials are built from the same "MatShader" shader loaded from Resources.
            Shader shader = Resources.Load("MatShader", typeof(Shader)) as Shader;
            glTexture.mat_L = new Material(shader);
            glTexture.mat_R = new Material(shader);
            glTexture.myTexture_L = cameraL.targetTexture;
            glTexture.myTexture_R = cameraR.targetTexture;
        }

        /// <summary>
        /// The capture cameras must exist first, since the copy steps and CreateReceiveCamera read
        /// them. The property copy replaces the black background set in CreateCaptureCamera with
        /// the host camera's background color.
        /// </summary>
        private void CreatCamera()
        {

            Camera cameraL = CreateCaptureCamera(new Vector3(-1.0F * stadia, 0.0F, 0.0F), ref childrenCameraL, "CameraL");
            Camera cameraR = CreateCaptureCamera(new Vector3(+1.0F * stadia, 0.0F, 0.0F), ref childrenCameraR, "CameraR");

            CopyPropertiesFromOrgCameraToCaptureCamera();
            CopyLayerValueFromOgrObjToCaptureObj();
            CreateReceiveCamera(cameraL, cameraR);
        }



    }
}
