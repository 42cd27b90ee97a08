using System;
using System.Collections;
using System.Drawing;
using System.Runtime.InteropServices;

namespace ZenvoTia.GUI
{
    public unsafe partial class SceneClass
    {
        /// <summary>
        /// Removes the script at the index unless a component still uses it; later script ids
        /// move down by one.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Remove_Script(int index)
        {
            return NativeFunctions.Remove_Scene_Script(Get_Scene_Ptr(), index);
        }

        /// <summary>
        /// Writes the scene to a .bui file; false when the file cannot be written.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Save(string filename)
        {
            try
            {
                SceneFile.Save(this, filename);
                return true;
            }
            catch (System.IO.IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>
        /// Replaces the scene's contents with those of a .bui file.
        /// </summary>
        public void Load(string filename)
        {
            SceneFile.Load(this, filename);
        }

        /// <summary>
        /// Takes out every component, state, animation and script.
        /// </summary>
        public void Shutdown()
        {
            NativeFunctions.Shutdown_Scene(Get_Scene_Ptr());
        }

        public void Rebuild_Graphics()
        {
            NativeFunctions.Rebuild_Scene_Graphics(Get_Scene_Ptr());
        }

        public void Render([MarshalAs(UnmanagedType.U1)] bool non_visual, [MarshalAs(UnmanagedType.U1)] bool hidden)
        {
            Renderer.Render_Component((byte*)Component, non_visual, hidden);
        }

        /// <summary>
        /// Names are locally unique: no other child of the parent may carry the name, in any case.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Is_Valid_Name(string name, ComponentClass parent)
        {
            if (name == null || name.Length == 0 || name.IndexOf('.') >= 0)
            {
                return false;
            }
            if (parent != null)
            {
                foreach (ComponentClass sibling in parent.Get_Children())
                {
                    if (string.Compare(sibling.Name, name, true) == 0)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// The name itself when it is free under the parent, else the name (less any "_n" ending)
        /// with the first free "_n".
        /// </summary>
        public string Get_New_Component_Name(string name, ComponentClass parent)
        {
            if (Is_Valid_Name(name, parent))
            {
                return name;
            }
            int end = name.LastIndexOf('_');
            int number;
            if (end > 0 && int.TryParse(name.Substring(end + 1), out number))
            {
                name = name.Substring(0, end);
            }
            int n = 1;
            while (!Is_Valid_Name(name + "_" + n.ToString(), parent))
            {
                n++;
            }
            return name + "_" + n.ToString();
        }

        /// <summary>
        /// The type's name without "Class", numbered: Button_1, Button_2, ...
        /// </summary>
        public string Get_New_Component_Name(ComponentClass component, ComponentClass parent)
        {
            string type_name = component.GetType().Name;
            if (type_name.EndsWith("Class"))
            {
                type_name = type_name.Substring(0, type_name.Length - 5);
            }
            return Get_New_Component_Name(type_name + "_1", parent);
        }

        public ComponentClass Find_Component(string full_name)
        {
            ArrayList components = new ArrayList();
            Collect_All_Sub_Components(components);
            foreach (ComponentClass component in components)
            {
                if (component.FullName == full_name)
                {
                    return component;
                }
            }
            return null;
        }

        /// <summary>
        /// The components whose world bounds touch the rectangle, the topmost first, leaving out
        /// the scene and what is hidden in the editor. A click (must_intersect) takes the topmost
        /// one only.
        /// </summary>
        public ArrayList Get_Intersecting_Components(RectangleF rect, [MarshalAs(UnmanagedType.U1)] bool must_intersect)
        {
            ArrayList components = new ArrayList();
            Collect_All_Sub_Components(components);
            ArrayList hits = new ArrayList();
            for (int index = components.Count - 1; index > 0; index--)
            {
                ComponentClass component = (ComponentClass)components[index];
                RectangleF bounds = component.WorldBounds;
                if (!component.EditorHidden && rect.Left <= bounds.Right && bounds.Left <= rect.Right && rect.Top <= bounds.Bottom && bounds.Top <= rect.Bottom)
                {
                    hits.Add(component);
                    if (must_intersect)
                    {
                        break;
                    }
                }
            }
            return hits;
        }
    }
}
