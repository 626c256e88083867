// Draws the material's main texture as it is, over whatever is already drawn.
Shader "MatShader"
{
    Properties
    {
        _MainTex ("Texture", 2D) = "white" {}
    }
    SubShader
    {
        Pass
        {
            ZTest Always
            ZWrite Off
            Cull Off
            SetTexture [_MainTex] { combine texture }
        }
    }
}
