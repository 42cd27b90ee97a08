/*
 * Names the render modes with fixed numbers; Screen is 15 rather than following on from 3.
 */
namespace ZenvoTia.PGRender
{
    public enum RenderModeType
    {
        Additive = 1,
        Alpha = 2,
        Modulate = 3,
        Opaque = 0,
        Screen = 15
    }

}
