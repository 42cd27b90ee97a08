/*
 * Declares how a component's textured quads are read and set by sub-component name, either one
 * path at a time or as a named set.
 */
namespace ZenvoTia.GUI
{
    public interface IQuadCollection
    {
        string Get_Texture(string sub_component);
        string Get_Texture_Full_Path(string sub_component);
        void Set_Texture(string sub_component, string path_name);
        void Apply_Texture_Set(string texture_set_name);
    }
}
