/// <summary>
/// The lens-correction tables that Gltexture builds its eye meshes from: 65 * 65 pairs each, x then
/// y, vertex j + i * 65 holding column j along x and row i along y. Here they are an undistorted
/// grid.
/// </summary>
internal partial class mydata
{
    public static float[] screenNDC_L = Grid(-1.0F, 1.0F);
    public static float[] screenNDC_R = Grid(-1.0F, 1.0F);
    // The source coordinates are the meshes' UV, so they span the texture from 0 to 1.
    public static float[] sourceCoordNDC_L = Grid(0.0F, 1.0F);

    private static float[] Grid(float from, float to)
    {
        float[] table = new float[65 * 65 * 2];
        for (int i = 0; i < 65 * 65; i++)
        {
            table[i * 2] = from + (to - from) * (i % 65) / 64.0F;
            table[i * 2 + 1] = from + (to - from) * (i / 65) / 64.0F;
        }
        return table;
    }
}
