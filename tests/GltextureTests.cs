/*
 * Checks the eye meshes that Gltexture builds in StartDraw for several screen sizes, and what
 * UpdateDraw draws or reports when a material is missing, by reading the engine's console log.
 */
using UnityEngine;
using Xunit;

public class GltextureTests
{
    // A Gltexture given a receive camera, as SDKClass joins it, with its meshes built.
    static Gltexture Started(int width, int height)
    {
        Screen.SetResolution(width, height, true);
        Gltexture glTexture = new Gltexture();
        glTexture.mycamera = new GameObject("ReceiveCamera").AddComponent<Camera>();
        glTexture.StartDraw();
        return glTexture;
    }

    [Fact]
    public void MeshesFollowTheScreensShapeWhicheverWayItIsHeld()
    {
        Gltexture landscape = Started(1920, 1080);
        Assert.Equal(4225, landscape.mesh_L.vertices.Length);
        // 65 * 65 vertices make 64 * 64 quads of two triangles with three indices each: 64 * 64 *
        // 6 = 24576.
        Assert.Equal(24576, landscape.mesh_R.triangles.Length);
        float flag = 1920.0F / 2.0F / 1080.0F;
        Assert.Equal(-1.0F * flag * 0.89069F * 1.1F, landscape.mesh_L.vertices[0].x, 5);
        Assert.Equal(-1.0F * flag * 1.1F, landscape.mesh_L.vertices[0].y, 5);
        Assert.Equal(1.0F * flag * 0.89069F * 1.1F, landscape.mesh_R.vertices[4224].x, 5);

        // Swapping the sides must give the same vertices, so the longer side is the one halved and
        // divided by the shorter.
        Gltexture portrait = Started(1080, 1920);
        Assert.Equal(landscape.mesh_L.vertices, portrait.mesh_L.vertices);
        Assert.Equal(landscape.mesh_R.vertices, portrait.mesh_R.vertices);
    }

    [Fact]
    public void AScreenAtLeastTwiceAsLongAsItIsShortKeepsFlagOne()
    {
        // 2400 / 2 / 1080 is about 1.11, yet the expected corner is unscaled, so above 1 the
        // factor stays at 1.
        Gltexture wide = Started(2400, 1080);
        Assert.Equal(-1.0F * 0.89069F * 1.1F, wide.mesh_L.vertices[0].x, 5);
        Assert.Equal(-1.1F, wide.mesh_L.vertices[0].y, 5);
    }

    [Fact]
    public void AMissingMaterialStopsTheDrawingThere()
    {
        Gltexture glTexture = Started(1920, 1080);
        glTexture.mat_L = new Material((Shader)Resources.Load("MatShader", typeof(Shader)));
        glTexture.myTexture_L = new RenderTexture(4, 4, 16);

        (string log, string errors) = Output.Of(glTexture.UpdateDraw);
        // Only the left eye is drawn; the right eye has no material, so an error is written and
        // nothing more is drawn.
        Assert.Single(log.Trim().Split('\n'));
        Assert.Contains("at (-0.8888889, 0, 1)", log);
        Assert.Equal("Please Assign a material on the inspector", errors.Trim());

        glTexture.mat_L = null;
        (log, errors) = Output.Of(glTexture.UpdateDraw);
        Assert.Equal("", log);
        Assert.Equal("Please Assign a material on the inspector", errors.Trim());
    }
}
