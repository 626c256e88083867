/*
 * Builds a left and a right grid mesh from NDC coordinate tables read from mydata, then draws each
 * mesh every frame with its own material and texture. StartDraw must run before UpdateDraw: it
 * fills the vertex, UV and index arrays and uploads them, and it computes the aspect factor in
 * flag. UpdateDraw reuses flag to place the meshes side by side around meshPos. Both meshes share
 * one UV array and one triangle index array.
 */
using UnityEngine;

class Gltexture
{
    public Material mat_L;
    public Material mat_R;
    public Mesh mesh_L;
    public Mesh mesh_R;
    Vector3[] positionsL;
    Vector3[] positionsR;
    Vector2[] uv;
    public Camera mycamera;

    float sc_height;
    float sc_width;
    int[] triIndices;
    
    float[] screenNDC_L;
    float[] screenNDC_R;
    float[] sourceCoordNDC;
    /// <summary>
    /// Set by StartDraw and reused by UpdateDraw, both to scale vertex positions and to set the
    /// meshes' horizontal offset.
    /// </summary>
    float flag;
    public Texture myTexture_L;
    public Texture myTexture_R;
    public Vector3 meshPos;

    public void StartDraw()
    {
        flag = 1f;

        screenNDC_L = mydata.screenNDC_L;
        screenNDC_R = mydata.screenNDC_R;
        sourceCoordNDC = mydata.sourceCoordNDC_L;

        // 64 cells per side give 65 x 65 = 4225 vertices, so each NDC table needs at least 8450
        // floats, an x,y pair per vertex.
        int meshDivide = 64;
        positionsL = new Vector3[(meshDivide + 1) * (meshDivide + 1)];
        positionsR = new Vector3[(meshDivide + 1) * (meshDivide + 1)];
        uv = new Vector2[(meshDivide + 1) * (meshDivide + 1)];
        triIndices = new int[meshDivide * meshDivide * 6];

        int index = 0;
        for(int i = 0; i < meshDivide; i ++)
        {
            for(int j = 0; j < meshDivide; j ++)
            {
                // Each cell is split into two triangles along the same diagonal; for cell 0,0 they
                // are 0,65,66 and 0,66,1.
                triIndices[index] = j + i * (meshDivide + 1);
                index ++;
                triIndices[index] = j + (i + 1) * (meshDivide + 1);
                index ++;
                triIndices[index] = j + 1 + (i + 1) * (meshDivide + 1);
                index ++;

                triIndices[index] = j + i * (meshDivide + 1);
                index ++;
                triIndices[index] = j + 1 + (i + 1) * (meshDivide + 1);
                index ++;
                triIndices[index] = j + 1 + i * (meshDivide + 1);
                index ++;
            }
        }

        // Meshes assigned beforehand are kept; only missing ones are created.
        if(!mesh_L)
        {
            mesh_L = new Mesh();
            mesh_L.MarkDynamic();
        }

        if(!mesh_R)
        {
            mesh_R = new Mesh();
            mesh_R.MarkDynamic();
        }

        // The longer side is always treated as width, so portrait and landscape cameras give the
        // same factor.
        if(mycamera.pixelHeight > mycamera.pixelWidth)
        {
            sc_width = mycamera.pixelHeight;
            sc_height = mycamera.pixelWidth;
        }else{
            sc_height = mycamera.pixelHeight;
            sc_width = mycamera.pixelWidth;
        }
        float ar = sc_height / sc_width;
        // For 1080 x 1920, ar is 0.5625, so flag is 1920 / 2 / 1080, about 0.889; at 2:1 or wider,
        // flag stays 1.
        if(ar > 0.5f)
        {
            flag = sc_width / 2.0f / sc_height;
        }else{
            flag = 1.0f;
        }

        float sW = 1.1f;

        for (int i = 0; i < (meshDivide + 1) * (meshDivide + 1); i++)
        {
            // Only x gets the extra 0.89069 factor; both axes get sW.
            positionsL[i].x = screenNDC_L[i * 2] * flag * 0.89069f * sW;
            positionsL[i].y = screenNDC_L[i * 2 + 1] * flag * sW;
            positionsL[i].z = 0;

            positionsR[i].x = screenNDC_R[i * 2] * flag * 0.89069f * sW;
            positionsR[i].y = screenNDC_R[i * 2 + 1] * flag * sW;
            positionsR[i].z = 0;

            uv[i].x = sourceCoordNDC[i * 2];
            uv[i].y = sourceCoordNDC[i * 2 + 1];
        }

        mesh_L.vertices = positionsL;
        mesh_L.uv = uv;
        mesh_L.uv1 = uv;
        mesh_L.triangles = triIndices;

        mesh_R.vertices = positionsR;
        mesh_R.uv = uv;
        mesh_R.uv1 = uv;
        mesh_R.triangles = triIndices;
    }

    public void UpdateDraw()
    {
        // Returning here skips both meshes for this frame.
        if (!mat_L) {
            Debug.LogError("Please Assign a material on the inspector");
            return;
        }
        mat_L.mainTexture = myTexture_L;
        mat_L.SetPass(0);

        Vector3 pos_L;
        // The left mesh sits flag units left of meshPos and the right one flag units right, both
        // one unit further along z.
        pos_L.x = -1.0f * flag + meshPos.x;
        pos_L.y = meshPos.y;
        pos_L.z = meshPos.z + 1.0f;
        Graphics.DrawMesh(mesh_L, pos_L, Quaternion.identity, mat_L, 0);

        // By this point the left mesh has already been queued.
        if (!mat_R) {
            Debug.LogError("Please Assign a material on the inspector");
            return;
        }
        mat_R.mainTexture = myTexture_R;
        mat_R.SetPass(0);

        Vector3 pos_R;
        pos_R.x = 1.0f * flag + meshPos.x;
        pos_R.y = meshPos.y;
        pos_R.z = meshPos.z + 1.0f;
        Graphics.DrawMesh(mesh_R, pos_R, Quaternion.identity, mat_R, 0);
    }
}
