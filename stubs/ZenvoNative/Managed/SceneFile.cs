// Stand-in for the engine's .bui scene reader and writer (not here). The format is the stand-in's own
// plain XML: the scene's scripts and pivot, then each component with its type, name, local bounds, every
// read/write property the wrapper exposes (an indexed one, a model's light setting, once per light), textures,
// states with their actions, animations with their keys, and its children. Compiled into ZenvoTia, since it
// builds the wrapper's managed classes.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using ZenvoTia.GUI;

internal static unsafe class SceneFile
{
    static readonly string[] Skipped = { "Name", "Bounds", "WorldBounds", "Pivot", "AnimationMode" };
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    static string Format(object value) { return value is float ? ((float)value).ToString("R", Inv) : TypeDescriptor.GetConverter(value.GetType()).ConvertToInvariantString(value); }
    static object Parse(Type type, string text) { return type == typeof(float) ? float.Parse(text, Inv) : TypeDescriptor.GetConverter(type).ConvertFromInvariantString(text); }
    static string Format(RectangleF r) { return string.Join(" ", new[] { r.X, r.Y, r.Width, r.Height }.Select(v => v.ToString("R", Inv))); }
    static RectangleF Rect(string text) { float[] v = text.Split(' ').Select(s => float.Parse(s, Inv)).ToArray(); return new RectangleF(v[0], v[1], v[2], v[3]); }

    static IEnumerable<PropertyInfo> Properties(object o)
    {
        return o.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.GetGetMethod() != null && p.GetSetMethod() != null
            && p.GetIndexParameters().Length == 0 && !Skipped.Contains(p.Name)
            && (p.PropertyType.IsPrimitive || p.PropertyType.IsEnum || p.PropertyType == typeof(string) || p.PropertyType == typeof(Color))).OrderBy(p => p.Name);
    }

    /// <summary>Indexed properties (get_X(int) with set_X: a model's lights), saved for each of the engine's three lights.</summary>
    static IEnumerable<MethodInfo> Indexed(object o)
    {
        return o.GetType().GetMethods().Where(m => m.Name.StartsWith("get_") && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == typeof(int)
            && o.GetType().GetMethod("set_" + m.Name.Substring(4)) != null);
    }

    static IEnumerable<XElement> Write_Properties(object o)
    {
        foreach (PropertyInfo p in Properties(o))
        {
            object value = p.GetValue(o, null);
            if (value != null) yield return new XElement("Property", new XAttribute("Name", p.Name), new XAttribute("Value", Format(value)));
        }
        foreach (MethodInfo get in Indexed(o))
            for (int i = 0; i < 3; i++)
                yield return new XElement("Property", new XAttribute("Name", get.Name.Substring(4)), new XAttribute("Index", i), new XAttribute("Value", Format(get.Invoke(o, new object[] { i }))));
    }

    static void Read_Properties(object o, XElement e)
    {
        foreach (XElement p in e.Elements("Property"))
        {
            PropertyInfo property = Properties(o).FirstOrDefault(q => q.Name == (string)p.Attribute("Name"));
            if (property != null) property.SetValue(o, Parse(property.PropertyType, (string)p.Attribute("Value")), null);
            MethodInfo set = p.Attribute("Index") == null ? null : o.GetType().GetMethod("set_" + (string)p.Attribute("Name"));
            if (set != null) set.Invoke(o, new object[] { (int)p.Attribute("Index"), Parse(set.GetParameters()[1].ParameterType, (string)p.Attribute("Value")) });
        }
    }

    internal static void Save(SceneClass scene, string filename)
    {
        byte* s = (byte*)scene.Get_Component();
        new XElement("Scene", new XAttribute("PivotX", Format(*(float*)(s + 512))), new XAttribute("PivotY", Format(*(float*)(s + 516))),
            NativeFunctions.Get_Scene_Scripts((GUISceneClass*)s).Select(n => new XElement("Script", new XAttribute("Name", n))),
            Write_Component(scene)).Save(filename);
    }

    static XElement Write_Component(ComponentClass c)
    {
        // The base pose is saved, apart from the keys that play over it.
        AnimationClass active = c.ActiveAnimation;
        float frame = c.ActiveAnimationFrame;
        if (active != null) c.Set_Active_Animation(null, false);
        XElement e = new XElement("Component", new XAttribute("Type", c.GetType().Name), new XAttribute("Name", c.Name), new XAttribute("Bounds", Format(c.Bounds)), Write_Properties(c));
        foreach (KeyValuePair<string, string> texture in Native.Textures(c.Get_Component()))
            e.Add(new XElement("Texture", new XAttribute("Part", texture.Key), new XAttribute("Path", texture.Value)));
        foreach (IntPtr state in Native.List(c.Get_Component(), Native.States))
        {
            XElement x = new XElement("State", new XAttribute("Name", new string(Native.CStr((StdString*)((byte*)state + 8)))));
            foreach (IntPtr a in Native.List((void*)state, Native.Actions))
            {
                GUIActionClass* action = (GUIActionClass*)a;
                ComponentClass source = Module1.Convert_To_Managed_Object((GUIGenericComponentClass*)Native.Ptr(action->mSource));
                x.Add(new XElement("Action", new XAttribute("Type", GUIComponentClass.Convert_To_Managed_Action(action).GetType().Name),
                    new XAttribute("Event", new string(Native.WStr(&action->mEvent))), source == null ? null : new XAttribute("Source", source.FullName),
                    Write_Properties(GUIComponentClass.Convert_To_Managed_Action(action))));
            }
            e.Add(x);
        }
        foreach (AnimationClass animation in c.Animations)
        {
            XElement x = new XElement("Animation", new XAttribute("Name", animation.Name), new XAttribute("Length", Format(animation.Get_Animation()->Length)));
            foreach (IntPtr k in PGManagedFunction.WW3D2_GUIAnimationClass_Keys(animation.Get_Animation(), -1))
            {
                GUIKeyFrameClass* key = (GUIKeyFrameClass*)k;
                x.Add(new XElement("Key", new XAttribute("Application", key->Application), new XAttribute("Time", Format(key->Time)),
                    new XAttribute("Interpolation", key->Interpolation), new XAttribute("Values", Format(new RectangleF(key->Values[0], key->Values[1], key->Values[2], key->Values[3])))));
            }
            e.Add(x);
        }
        foreach (ComponentClass child in c.Get_Children()) e.Add(Write_Component(child));
        if (active != null) { c.Set_Active_Animation(active, false); c.Set_Animation_Frame(frame, false); }
        return e;
    }

    internal static void Load(SceneClass scene, string filename)
    {
        XElement root = XElement.Load(filename.Replace('\\', '/'));
        GUISceneClass* s = (GUISceneClass*)scene.Get_Component();
        NativeFunctions.Shutdown_Scene(s);
        foreach (XElement script in root.Elements("Script")) NativeFunctions.Add_Scene_Script(s, Native.Ansi((string)script.Attribute("Name")));
        List<KeyValuePair<IntPtr, string>> sources = new List<KeyValuePair<IntPtr, string>>();
        Read_Component(scene, root.Element("Component"), sources);
        *(float*)((byte*)s + 512) = float.Parse((string)root.Attribute("PivotX"), Inv);
        *(float*)((byte*)s + 516) = float.Parse((string)root.Attribute("PivotY"), Inv);
        foreach (KeyValuePair<IntPtr, string> source in sources)
        {
            ComponentClass component = scene.Find_Component(source.Value);
            ((GUIActionClass*)source.Key)->mSource = component == null ? 0 : Native.Slot(component.Get_Component());
        }
    }

    static void Read_Component(ComponentClass c, XElement e, List<KeyValuePair<IntPtr, string>> sources)
    {
        c.Name = (string)e.Attribute("Name");
        foreach (XElement texture in e.Elements("Texture")) Native.Textures(c.Get_Component())[(string)texture.Attribute("Part")] = (string)texture.Attribute("Path");
        foreach (XElement x in e.Elements("State"))
        {
            StateClass state = new StateClass();
            state.Name = (string)x.Attribute("Name");
            foreach (XElement a in x.Elements("Action"))
            {
                ActionClass action = (ActionClass)Activator.CreateInstance(typeof(ActionClass).Assembly.GetType("ZenvoTia.GUI." + (string)a.Attribute("Type")));
                Read_Properties(action, a);
                state.Add_Action((string)a.Attribute("Event"), null, action);
                if (a.Attribute("Source") != null) sources.Add(new KeyValuePair<IntPtr, string>((IntPtr)action.Get_Action(), (string)a.Attribute("Source")));
            }
            ((ScriptableClass)c).Add_State(state);
        }
        foreach (XElement x in e.Elements("Animation"))
        {
            AnimationClass animation = new AnimationClass(PGManagedFunction.WW3D2_GUIAnimationClass_Create());
            animation.Name = (string)x.Attribute("Name");
            animation.Length = float.Parse((string)x.Attribute("Length"), Inv);
            foreach (XElement k in x.Elements("Key"))
            {
                RectangleF v = Rect((string)k.Attribute("Values"));
                float* values = stackalloc float[] { v.X, v.Y, v.Width, v.Height };
                int application = (int)k.Attribute("Application");
                float time = float.Parse((string)k.Attribute("Time"), Inv);
                PGManagedFunction.WW3D2_GUIAnimationClass_Set_Key(animation.Get_Animation(), application, time, values);
                PGManagedFunction.Find_Key(animation.Get_Animation(), application, time)->Interpolation = (int)k.Attribute("Interpolation");
            }
            c.Add_Animation(animation);
        }
        Read_Properties(c, e);
        c.Bounds = Rect((string)e.Attribute("Bounds"));
        foreach (XElement x in e.Elements("Component"))
        {
            ComponentClass child = (ComponentClass)Activator.CreateInstance(typeof(ComponentClass).Assembly.GetType("ZenvoTia.GUI." + (string)x.Attribute("Type")));
            child.Parent = c;
            Read_Component(child, x, sources);
        }
    }
}
